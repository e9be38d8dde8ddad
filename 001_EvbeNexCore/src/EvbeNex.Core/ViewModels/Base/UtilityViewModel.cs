/*
 * Base class for screens that drive the shared chrome of an activity: two indicator flags
 * (IsIndicatorShown, which goes with hiding the keyboard, and IndicatorStatus, which does not),
 * toast text, keyboard and move-to-background triggers, and a back command. The last instance that
 * was constructed or whose view appeared is kept in the static Instance, so other code can reach
 * the screen shown now. The trigger properties raise PropertyChanged on every assignment, even
 * when the value is unchanged, so the view reacts each time they are set.
 */
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Base
{
    /// <summary>
    /// Base ViewModel of the activities (UtilityView): indicator, toast, keyboard and back button
    /// </summary>
    public abstract class UtilityViewModel : BaseViewModel, IUtilityViewModel
    {
        #region variables

        private string _indicatorText;
        private bool _isIndicatorShown;
        private bool _indicatorStatus;
        private bool _shouldMoveToBackground;
        private bool _shouldHideKeyboard;
        private string _toastText;
        private MvxCommand _backCommand;

        #endregion

        #region properties

        /// <summary>
        /// The utility view model of the activity shown last
        /// </summary>
        public static UtilityViewModel Instance { get; private set; }

        public string IndicatorText
        {
            get => _indicatorText;
            set => SetProperty(ref _indicatorText, value);
        }

        /// <summary>
        /// Indicator shown with the keyboard hidden
        /// </summary>
        public bool IsIndicatorShown
        {
            get => _isIndicatorShown;
            set
            {
                // Unlike SetProperty, this setter raises even when the value is the same, so
                // setting true twice notifies the view twice.
                _isIndicatorShown = value;
                RaisePropertyChanged(() => IsIndicatorShown);
            }
        }

        /// <summary>
        /// Indicator shown without hiding the keyboard
        /// </summary>
        public bool IndicatorStatus
        {
            get => _indicatorStatus;
            set
            {
                _indicatorStatus = value;
                RaisePropertyChanged(() => IndicatorStatus);
            }
        }

        public bool ShouldMoveToBackground
        {
            get => _shouldMoveToBackground;
            set
            {
                _shouldMoveToBackground = value;
                RaisePropertyChanged(() => ShouldMoveToBackground);
            }
        }

        public bool ShouldHideKeyboard
        {
            get => _shouldHideKeyboard;
            set
            {
                _shouldHideKeyboard = value;
                RaisePropertyChanged(() => ShouldHideKeyboard);
            }
        }

        /// <summary>
        /// Text of the toast; every assignment shows the toast again
        /// </summary>
        public string ToastText
        {
            get => _toastText;
            set
            {
                _toastText = value;
                RaisePropertyChanged(() => ToastText);
            }
        }

        public MvxCommand BackCommand => _backCommand ?? (_backCommand = new MvxCommand(OnBackCommand));

        #endregion

        #region constructor

        protected UtilityViewModel()
        {
            // Set here and again in ViewAppeared, so Instance follows whichever screen was created
            // or shown last.
            Instance = this;
        }

        #endregion

        #region methods

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Reclaims Instance when a screen shows again after another one replaced it.
            Instance = this;
        }

        /// <summary>
        /// Clears both indicator flags, so it closes an indicator opened by either Show method.
        /// </summary>
        public void CloseIndicator()
        {
            IsIndicatorShown = false;
            IndicatorStatus = false;
        }

        /// <summary>
        /// Clears only IsIndicatorShown; an indicator opened by ShowIndicatorWithoutHideKeyboard
        /// needs HideIndicatorWithoutHideKeyboard or CloseIndicator.
        /// </summary>
        public void HideIndicator()
        {
            IsIndicatorShown = false;
        }

        public void HideIndicatorWithoutHideKeyboard()
        {
            IndicatorStatus = false;
        }

        public void ShowIndicator(string message = null)
        {
            // The text is set before the flag so the view has the new text when it shows the
            // indicator; a null message clears any earlier text.
            IndicatorText = message;
            IsIndicatorShown = true;
        }

        public void ShowIndicatorWithoutHideKeyboard(string message = null)
        {
            IndicatorText = message;
            IndicatorStatus = true;
        }

        public void ShowMessage(string message)
        {
            // Because ToastText raises on every set, the same message sent twice in a row shows
            // the toast twice.
            ToastText = message;
        }

        /// <summary>
        /// Back button of the device
        /// </summary>
        protected virtual void OnBackCommand()
        {
            // Subclasses override this to detach their own events and then call it to close the
            // screen.
            NavigationService.Close(this);
        }

        #endregion
    }
}
