/*
 * Abstract base for detail screens in an MvvmCross app. Its constructor subscribes the instance to
 * the DataModel events DataReceived and UnauthorizedAccessed, and builds the popup and filter
 * commands; subclasses react by overriding OnDataReceived and the virtual command handlers. It
 * holds bindable state for text popups, the pro-request result popup and up to three popup images.
 * Requests to the UI go out through Messenger as typed messages: popups, the busy indicator,
 * detail navigation, toasts and menu highlighting. The static ShowedModelActions list is shared by
 * every instance and drives HaveBackButton, and CloseViewModel resets it, unsubscribes and closes
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Base
{
    public abstract class DetailViewModel : BaseViewModel
    {
        private string _popupTitle;
        private string _rateAppPopupTitle;
        private string _popupMessage;
        private string _popupYesNoTitle;
        private FullScreenPopup _fullScreenPopupShown;
        private PopupType _popupTypeShown;

        private string _proRequestResultPopupTitle;
        private bool _isProRequestApproved;
        private string _proRequestResultMainButtonLabel;
        private string _popupProRequestImagePath;
        private string _popupImagePath;
        private bool _isIndicator1Shown;

        private string[] _imagePaths;
        private string _popupImagePath1;
        private string _popupImagePath2;
        private string _popupImagePath3;
        private bool _isImage1Shown;
        private bool _isImage2Shown;
        private bool _isImage3Shown;
        private int _imagesQuantity;
        private string _fullscreenImageTitle;
        private string _fullscreenImageDescription;

        /// <summary>
        /// Static, so every detail view model sees the same list. The constructor creates it only
        /// when it is null, so building a new view model keeps entries that earlier ones recorded.
        /// </summary>
        public static List<Action> ShowedModelActions { get; private set; }

        protected DetailViewModel()
        {
            // Both handlers added here are removed only in UnRegisterEvent, which runs from
            // CloseViewModel or after an unauthorized access.
            DataModel.DataReceived += OnDataReceived;
            ShowedModelActions = ShowedModelActions ?? new List<Action>();

            DataModel.UnauthorizedAccessed -= OnUnauthorizedAccessed;
            DataModel.UnauthorizedAccessed += OnUnauthorizedAccessed;

            // Commands are created during construction so they exist before any view binds to
            // them.
            InitFilterPopupCommand();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Shows the bottom menu only when BackObjectList is empty. For example, with one entry
            // in the back list the bottom menu stays hidden.
            MasterViewModel.Instance.IsBottomMenuShown = !MasterViewModel.Instance.BackObjectList.Any();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Sets the menu visible without checking BackObjectList, unlike ViewAppeared.
            MasterViewModel.Instance.IsBottomMenuShown = true;
        }

        protected void ClearShowModelActions() => ShowedModelActions?.Clear();

        protected override void ShowMenu()
        {
            base.ShowMenu();

            // Opens the menu only when it is closed and the left icon is the Back icon; in every
            // other state ShowMenu leaves only the base behaviour.
            if (!MasterViewModel.Instance.IsMenuShown && MasterViewModel.Instance.LeftIconType == MenuIcon.Back)
            {
                MasterViewModel.Instance.IsMenuShown =  true;
            }
        }

        private void OnUnauthorizedAccessed(object sender, EventArgs e)
        {
            // Stops this view model from receiving further data and unauthorized events, but does
            // not close it.
            UnRegisterEvent();
        }

        /// <summary>
        /// True once at least one action is recorded. The null check covers the static list before
        /// any instance has created it.
        /// </summary>
        public virtual bool HaveBackButton => ShowedModelActions != null && ShowedModelActions.Count > 0;
        public string PopupTitle
        {
            // The getter returns an upper-cased copy using the current culture, while the field
            // keeps the original case. A null title stays null.
            get { return _popupTitle?.ToUpper(); }
            set { SetProperty(ref _popupTitle, value); }
        }

        public string RateAppPopupTitle
        {
            get { return _rateAppPopupTitle; }
            set { SetProperty(ref _rateAppPopupTitle, value); }
        }

        public string PopupMessage
        {
            get { return _popupMessage; }
            // Raises PropertyChanged on every set, even for an equal value, unlike the SetProperty
            // setters, which notify only when the value changes.
            set
            {
                _popupMessage = value;
                RaisePropertyChanged(() => PopupMessage);
            }
        }

        public string PopupYesNoTitle
        {
            get { return _popupYesNoTitle; }
            set
            {
                _popupYesNoTitle = value;
                RaisePropertyChanged(() => PopupYesNoTitle);
            }
        }

        public FullScreenPopup FullScreenPopupShown
        {
            get { return _fullScreenPopupShown; }
            set
            {
                _fullScreenPopupShown = value;
                RaisePropertyChanged(() => FullScreenPopupShown);
            }
        }

        public PopupType PopupTypeShown
        {
            get { return _popupTypeShown; }
            set
            {
                _popupTypeShown = value;
                RaisePropertyChanged(() => PopupTypeShown);
            }
        }

        public string ProRequestResultPopupTitle
        {
            get { return _proRequestResultPopupTitle; }
            set { SetProperty(ref _proRequestResultPopupTitle, value); }
        }

        public bool IsProRequestApproved
        {
            get { return _isProRequestApproved; }
            set { SetProperty(ref _isProRequestApproved, value); }
        }

        public string ProRequestResultMainButtonLabel
        {
            get { return _proRequestResultMainButtonLabel; }
            set { SetProperty(ref _proRequestResultMainButtonLabel, value); }
        }

        public string PopupProRequestImagePath
        {
            get { return _popupProRequestImagePath; }
            set { SetProperty(ref _popupProRequestImagePath, value); }
        }

        /// <summary>
        /// Empty hook; subclasses override it to supply their own home navigation.
        /// </summary>
        protected virtual void GoHome()
        {
        }

        /// <summary>
        /// Removing a handler that is not subscribed has no effect, so calling this again after a
        /// close or an unauthorized access changes nothing more.
        /// </summary>
        protected override void UnRegisterEvent()
        {
            DataModel.DataReceived -= OnDataReceived;
            DataModel.UnauthorizedAccessed -= OnUnauthorizedAccessed;
        }

        /// <summary>
        /// Order matters: the shared list is replaced with a new empty one so HaveBackButton turns
        /// false, then events are detached before NavigationService closes the view.
        /// </summary>
        public virtual void CloseViewModel()
        {
            ShowedModelActions = new List<Action>();
            UnRegisterEvent();
            NavigationService.Close(this);
        }

        /// <summary>
        /// Runs for each DataReceived event with the command and its API status; the base does
        /// nothing.
        /// </summary>
        protected virtual void OnDataReceived(WsCommand command, ApiStatus code)
        {
        }

        /// <summary>
        /// Hides the busy indicator first so it does not stay over the popup.
        /// </summary>
        protected void SendPopupMessage(string title, string message, PopupType popupType)
        {
            SendIndicatorMessage(false);
            var msg = new PopupMessage(this, title, message, popupType);
            Messenger.Publish(msg);
        }

        /// <summary>
        /// Shows or hides the indicator; the optional text defaults to empty.
        /// </summary>
        protected void SendIndicatorMessage(bool isShow, string message = "")
        {
            var msg = new IndicatorMessage(this, isShow, message);
            Messenger.Publish(msg);
        }

        /// <summary>
        /// Hides the indicator, then asks for a detail screen of the given type, with the callback,
        /// title and back-icon flag carried in the message.
        /// </summary>
        protected void SendDetailMessage(Type type, Action callback, string title, bool isBackIconShown = true)
        {
            SendIndicatorMessage(false);
            var msg = new DetailMessage(this, type, callback, title, isBackIconShown);
            Messenger.Publish(msg);
        }

        protected void SendSystemPopupMessage(string message, SystemPopup systemPopupType)
        {
            SendIndicatorMessage(false);
            var msg = new SystemPopupMessage(this, message, systemPopupType);
            Messenger.Publish(msg);
        }
        /// <summary>
        /// Unlike the popup and detail senders, this does not hide the indicator.
        /// </summary>
        protected void ShowToastText(string message)
        {
            var msg = new ToastMessage(this, message);
            Messenger.Publish(msg);
        }

        protected void HighLightMenuItem(MenuType menuType)
        {
            var msg = new MenuItemActivationMessage(this, menuType);
            Messenger.Publish(msg);
        }

        public MvxCommand ResetFilterCommand { get; private set; }
        public MvxCommand CloseFilterPopupCommand { get; private set; }
        public MvxCommand ApplyCommand { get; private set; }
        public MvxCommand ConfirmPopupCommand { get; private set; }
        public MvxCommand CancelPopupCommand { get; private set; }

        /// <summary>
        /// Each command calls a virtual handler, so subclasses change behaviour by overriding the
        /// handler rather than replacing the command.
        /// </summary>
        private void InitFilterPopupCommand()
        {
            ResetFilterCommand = new MvxCommand(OnResetFilterCommand);
            CloseFilterPopupCommand = new MvxCommand(OnCloseFilterPopupCommand);
            ApplyCommand = new MvxCommand(OnApplyCommand);
            ConfirmPopupCommand = new MvxCommand(OnConfirmPopupCommand);
            CancelPopupCommand = new MvxCommand(OnCancelPopupCommand);
        }

        protected virtual void OnCloseFilterPopupCommand()
        {
            FullScreenPopupShown = FullScreenPopup.Close;
        }

        /// <summary>
        /// In the base class, confirm and cancel both just close the popup; subclasses override
        /// them to tell the two apart.
        /// </summary>
        protected virtual void OnConfirmPopupCommand()
        {
            PopupTypeShown = PopupType.Close;
        }

        protected virtual void OnCancelPopupCommand()
        {
            PopupTypeShown = PopupType.Close;
        }

        /// <summary>
        /// Apply and reset behave the same here: hide the indicator and close the full-screen
        /// popup.
        /// </summary>
        protected virtual void OnApplyCommand()
        {
            SendIndicatorMessage(false);
            FullScreenPopupShown = FullScreenPopup.Close;
        }

        protected virtual void OnResetFilterCommand()
        {
            SendIndicatorMessage(false);
            FullScreenPopupShown = FullScreenPopup.Close;
        }

        /// <summary>
        /// The base reports zero active filters until a subclass overrides it.
        /// </summary>
        protected virtual int CountFilterAmount() => 0;
        public string PopupImagePath
        {
            get { return _popupImagePath; }
            set { SetProperty(ref _popupImagePath, value); }
        }

        public bool IsIndicator1Shown
        {
            get { return _isIndicator1Shown; }
            set
            {
                _isIndicator1Shown = value;
                RaisePropertyChanged(() => IsIndicator1Shown);
            }
        }

        /// <summary>
        /// Notifies only when the array itself is replaced; changing its elements in place raises
        /// nothing.
        /// </summary>
        public string[] ImagePaths
        {
            get { return _imagePaths; }
            set
            {
                _imagePaths = value;
                RaisePropertyChanged(() => ImagePaths);
            }
        }

        /// <summary>
        /// One of three fixed image slots, each paired with an IsImageNShown flag and counted by
        /// ImagesQuantity. Nothing here sets them from ImagePaths, so callers keep the paths, flags
        /// and count consistent.
        /// </summary>
        public string PopupImagePath1
        {
            get { return _popupImagePath1; }
            set
            {
                _popupImagePath1 = value;
                RaisePropertyChanged(() => PopupImagePath1);
            }
        }

        public string PopupImagePath2
        {
            get { return _popupImagePath2; }
            set
            {
                _popupImagePath2 = value;
                RaisePropertyChanged(() => PopupImagePath2);
            }
        }

        public string PopupImagePath3
        {
            get { return _popupImagePath3; }
            set
            {
                _popupImagePath3 = value;
                RaisePropertyChanged(() => PopupImagePath3);
            }
        }

        public bool IsImage1Shown
        {
            get { return _isImage1Shown; }
            set
            {
                _isImage1Shown = value;
                RaisePropertyChanged(() => IsImage1Shown);
            }
        }

        public bool IsImage2Shown
        {
            get { return _isImage2Shown; }
            set
            {
                _isImage2Shown = value;
                RaisePropertyChanged(() => IsImage2Shown);
            }
        }

        public bool IsImage3Shown
        {
            get { return _isImage3Shown; }
            set
            {
                _isImage3Shown = value;
                RaisePropertyChanged(() => IsImage3Shown);
            }
        }

        /// <summary>
        /// Set directly by callers and not computed from the slots or flags.
        /// </summary>
        public int ImagesQuantity
        {
            get { return _imagesQuantity; }
            set
            {
                _imagesQuantity = value;
                RaisePropertyChanged(() => ImagesQuantity);
            }
        }

        public string FullscreenImageTitle
        {
            get { return _fullscreenImageTitle; }
            set { SetProperty(ref _fullscreenImageTitle, value); }
        }

        public string FullscreenImageDescription
        {
            get { return _fullscreenImageDescription; }
            set { SetProperty(ref _fullscreenImageDescription, value); }
        }
    }
}
