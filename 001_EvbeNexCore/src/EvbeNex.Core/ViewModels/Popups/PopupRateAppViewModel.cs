/*
 * Rate-the-app prompt that exposes localized button and message texts and a GoToStore flag, which
 * OK sets before the base OK handling runs.
 */
using EvbeNex.Core.ViewModels.Base;
using System.Linq.Expressions;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupRateAppViewModel : PopupViewModel
    {

        public string SkipButtonText => Strings["Skip"];

        public string RateAppNowButtonText => Strings["RateAppNow"];

        public string PopupRatingMessage => Strings["DescriptionRateApp"];

        public string Title => Strings["RateApp"];

        private bool _gotoStore;
        /// <summary>
        /// Notifies on every assignment. Only OK sets it, and only to true.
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
        /// The bottom menu is shown as soon as the popup is constructed, and again when its view
        /// disappears.
        /// </summary>
        public PopupRateAppViewModel() : base()
        {
            MasterViewModel.Instance.IsBottomMenuShown = true;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // When the view disappears, the left menu icon is also reset to the hamburger icon.
            MasterViewModel.Instance.IsBottomMenuShown = true;
            MasterViewModel.Instance.LeftIconType = Core.Enums.MenuIcon.Hamburger;
        }

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            GoToStore = true;
            base.OnOkClickHandler();
        }
    }
}
