/*
 * Popup for a missing account whose OK sets the result to true before the base OK handling runs.
 */
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupPhoneNotExistsViewModel : PopupViewModelResult<bool>
    {
        public string Title => Strings["AccNotExist"].ToUpper();

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            SetResult(true);
            base.OnOkClickHandler();
        }
    }
}
