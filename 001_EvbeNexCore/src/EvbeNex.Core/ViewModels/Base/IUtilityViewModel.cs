/*
 * Base contract for screen feedback: a busy indicator with optional message text, toast text,
 * keyboard and backgrounding flags, and a back command.
 */
using MvvmCross.Commands;
namespace EvbeNex.Core.ViewModels.Base
{
    public interface IUtilityViewModel
    {
        string IndicatorText { get; set; }

        bool IsIndicatorShown { get; set; }

        bool IndicatorStatus { get; set; }

        bool ShouldMoveToBackground { get; set; }

        bool ShouldHideKeyboard { get; set; }

        string ToastText { get; set; }

        MvxCommand BackCommand { get; }
        /// <summary>
        /// The indicator calls come in pairs: each WithoutHideKeyboard variant sits beside a plain
        /// show or hide call.
        /// </summary>
        void CloseIndicator();

        void HideIndicator();

        void HideIndicatorWithoutHideKeyboard();

        /// <summary>
        /// message defaults to null, so the indicator can be shown without any text.
        /// </summary>
        void ShowIndicator(string message = null);

        void ShowIndicatorWithoutHideKeyboard(string message = null);

        void ShowMessage(string message);
    }
}
