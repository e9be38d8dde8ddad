using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup telling that a newer version of the app is available in the store
    /// </summary>
    public class PopupUpgradeAppViewModel : PopupViewModel
    {
        private bool _gotoStore;

        public string Title => Strings["UpgradeApp"].ToUpper();

        public string PopupMessage => Strings["UpgradeAppMessage"];

        public string UpgradeButtonText => Strings["UpgradeNow"];

        public string SkipButtonText => Strings["Skip"];

        /// <summary>
        /// Set to true when the user chooses to upgrade: the view opens the store
        /// </summary>
        public bool GoToStore
        {
            get => _gotoStore;
            set
            {
                _gotoStore = value;
                RaisePropertyChanged(() => GoToStore);
            }
        }

        /// <summary>
        /// GoToStore is set before the base OK handler runs. Nothing in this class sets it back to
        /// false.
        /// </summary>
        protected override void OnOkClickHandler()
        {
            GoToStore = true;
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
