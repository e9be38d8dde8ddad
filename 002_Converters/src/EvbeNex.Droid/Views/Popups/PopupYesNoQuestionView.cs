/*
 * Partial-width yes/no question popup that inflates the popup_delete_visit layout and adds no view
 * setup of its own.
 */
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupYesNoQuestionView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_delete_visit;

        protected override void InitView(View view)
        {
        }
    }
}
