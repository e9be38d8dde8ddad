/*
 * Logs a user in with the code sent by SMS to DataModel.PhoneForLogin. OnConfirmCommand sends the
 * typed code through the account service, but the result does not come back from that call: it
 * arrives later as an AccountStatus through DataModel.LoginReceived, which the constructor
 * subscribes to. On success the screen saves the token, device id, phone and country through
 * AppDataLoader, publishes a LoginMessage, opens MasterViewModel and closes itself; any other
 * status only shows a toast. RequestNewCodeCommand asks for a new code and turns the parsed
 * response into a message, and UnRegisterEvent drops the LoginReceived subscription on success and
 * on back.
 */
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using MvvmCross;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Accounts
{
    /// <summary>
    /// Log-in by phone number: the code sent by SMS to DataModel.PhoneForLogin
    /// </summary>
    public class PhoneVerificationViewModel : BaseAccountViewModel, IMvxViewModel<Country>
    {
        #region variables

        private readonly IAccountService _accountService;
        /// <summary>
        /// Fallback country for the saved login data, used only when the logged-in user yields
        /// none; it stays Country.VN unless Prepare supplies another.
        /// </summary>
        private Country _country;
        private string _confirmCode;
        private bool _isConfirmClicked;
        private ICommand _confirmCommand;
        private ICommand _requestNewCodeCommand;

        #endregion

        #region properties

        public string Title => Strings["PhoneVerificationTitle"].ToUpper();
        public string VerificationMessage => string.Format(Strings["PhoneVerificationMessage"], PhoneNumber);
        public string ConfirmLabel => Strings["Confirm"];
        public string RequestNewCode => Strings["RequestNewCode"];

        /// <summary>
        /// The phone number the code was sent to
        /// </summary>
        public string PhoneNumber => DataModel.PhoneForLogin;

        /// <summary>
        /// The code entered by the user
        /// </summary>
        public string ConfirmCode
        {
            get => _confirmCode;
            set => SetProperty(ref _confirmCode, value);
        }

        /// <summary>
        /// Set when the confirm button is clicked (the view hides the keyboard)
        /// </summary>
        public bool IsConfirmClicked
        {
            get => _isConfirmClicked;
            set => SetProperty(ref _isConfirmClicked, value);
        }

        /// <summary>
        /// Built on first read and then reused, so the view always binds to the same command
        /// instance.
        /// </summary>
        public ICommand ConfirmCommand => _confirmCommand ?? (_confirmCommand = new MvxLockedButtonCommand(OnConfirmCommand));

        public ICommand RequestNewCodeCommand => _requestNewCodeCommand ?? (_requestNewCodeCommand = new MvxLockedButtonCommand(OnRequestNewCodeCommand));

        #endregion

        #region constructor

        public PhoneVerificationViewModel(IAccountService accountService)
        {
            _accountService = accountService;
            _country = Country.VN;
            // The subscription lives as long as this view model; UnRegisterEvent removes it on a
            // successful login and from OnBackCommand.
            DataModel.LoginReceived += OnLoginReceived;
        }

        #endregion

        #region methods

        public void Prepare(Country country)
        {
            _country = country;
        }

        private async void OnConfirmCommand()
        {
            // SetProperty raises nothing when the value is already true, for example on a second
            // click, so the explicit RaisePropertyChanged makes the view hide the keyboard on
            // every click.
            IsConfirmClicked = true;
            RaisePropertyChanged(() => IsConfirmClicked);

            // Trimming first means a code of only spaces, for example "   ", becomes empty and is
            // rejected below; a null code stays null and is rejected too.
            ConfirmCode = ConfirmCode?.Trim();
            if (string.IsNullOrEmpty(ConfirmCode))
            {
                ShowMessage(Strings["ConfirmCodeBlankError"]);
                return;
            }

            // The indicator is hidden in OnLoginReceived rather than after this await, because the
            // login outcome is delivered through the event.
            ShowIndicator();
            await _accountService.LoginByUserPhoneNumber(DataModel.PhoneForLogin, ConfirmCode);
        }

        /// <summary>
        /// Result of LoginByUserPhoneNumber, raised through DataModel.RaiseLoginStatus
        /// </summary>
        private void OnLoginReceived(AccountStatus loginStatus)
        {
            HideIndicator();
            switch (loginStatus)
            {
                case AccountStatus.Success:
                    // Unsubscribing before the navigation keeps a later LoginReceived raise from
                    // reaching this screen after it is closed.
                    UnRegisterEvent();
                    AppDataLoader.UpdateTokenData(DataModel.Token);
                    AppDataLoader.UpdateDeviceId(Mvx.IoCProvider.Resolve<IDeviceInfo>().DeviceId);
                    AppDataLoader.UpdateLoginData(DataModel.PhoneForLogin, null);
                    // The user's own country wins; _country is used only when CurrentUser?.Country
                    // gives null, for example when CurrentUser is null.
                    AppDataLoader.UpdateCountry(DataModel.CurrentUser?.Country ?? _country);
                    Messenger.Publish(new LoginMessage(this));
                    NavigationService.Navigate<MasterViewModel>();
                    NavigationService.Close(this);
                    break;

                // Both statuses mean the code did not match, so they share the wrong-code message.
                case AccountStatus.NotFound:
                case AccountStatus.Unauthorized:
                    ShowMessage(Strings["WrongConfirmCode"]);
                    break;

                case AccountStatus.UserLocked:
                    ShowMessage(Strings["LockedAccount"]);
                    break;

                default:
                    ShowMessage(Strings["LoginFailed"]);
                    break;
            }
        }

        private async void OnRequestNewCodeCommand()
        {
            ShowIndicator();
            // The new code goes to the same DataModel.PhoneForLogin that the confirm step logs in
            // with.
            var response = await _accountService.RequestSendingOTP(DataModel.PhoneForLogin);
            HideIndicator();

            // Any parsed status other than Success, Limit and AccountLocked falls to the generic
            // server-error message.
            switch (StatusHelper.ParserResponseMessage(response))
            {
                case VerifyUserAppAccountStatus.Success:
                    ShowMessage(Strings["ConfirmCodeSent"]);
                    break;

                case VerifyUserAppAccountStatus.Limit:
                    ShowMessage(Strings["VerifyPhoneNumber5TimesPerDay"]);
                    break;

                case VerifyUserAppAccountStatus.AccountLocked:
                    ShowMessage(Strings["LockedAccount"]);
                    break;

                default:
                    ShowMessage(Strings["VerifyPhoneNumberInternalServerErrorWithoutCode"]);
                    break;
            }
        }

        protected override void OnBackCommand()
        {
            // The event is removed before the base class closes the screen, so a late login result
            // does not run this handler.
            UnRegisterEvent();
            base.OnBackCommand();
        }

        protected override void UnRegisterEvent()
        {
            DataModel.LoginReceived -= OnLoginReceived;
        }

        #endregion
    }
}
