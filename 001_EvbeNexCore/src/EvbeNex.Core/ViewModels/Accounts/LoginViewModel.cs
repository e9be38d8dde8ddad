/*
 * Drives the sign-in screen, where a user logs in by phone number through a one-time SMS code, by
 * username and password, or as a guest. The constructor subscribes to login messages, fills the
 * localized labels and starts a background refresh of the login image. On a first launch it then
 * swaps those labels for English text. Each command checks its input locally and calls the account
 * service, which blocks the screen with an indicator while it waits. The result is then mapped to
 * a message or to navigation. A successful login saves the token, device id, credentials and
 * country through AppDataLoader before the app opens the master view.
 */
using System;
using System.Threading.Tasks;
using EvbeNex.Core.Messages;
using EvbeNex.Shared.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Services.Inteface;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using EvbeNex.Core.Models;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Customs.Interface;
using MvvmCross;
using I18NPortable;
using EvbeNex.Shared.Helpers;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Accounts.ForgotPasswords;

namespace EvbeNex.Core.ViewModels.Accounts
{
    public class LoginViewModel : BaseAccountViewModel, IMvxViewModel<Country>
    {
        #region Fields
        private readonly IAccountService _accountService;
        private readonly ISettingService _settingService;
        /// <summary>
        /// Keeps the subscription token alive; an MvvmCross messenger subscription is dropped once
        /// its token is collected, and OnLoginSuccess needs this token to unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _loginMessageToken;
        private BackgroundImage BackgroudImage;
        /// <summary>
        /// Set once by CheckFirstTimeLaunchApp, then read after a successful username login to
        /// decide whether to force the English language.
        /// </summary>
        private bool _isFirstTimeLaunchApp;
        // Messages
        private string _invalidUsername, _invalidPassword, _wrongUsernameOrPassword, _lockedAccount,
            _loginFailed;
        #endregion

        #region Observable properties
        /// <summary>
        /// Comes from the cached app data at first, then from the server once InitData's background
        /// request returns a different URL.
        /// </summary>
        public string LoginImageUrl
        {
            get
            {
                return BackgroudImage?.BackgroundImageUrl;    
            }
        }
        public string LoginImageScaleType
        {
            get
            {
                return "Fill";    
            }
        }
        private bool _isLoginClicked;
        public bool IsLoginClicked
        {
            get => _isLoginClicked;
            set
            {
                SetProperty(ref _isLoginClicked, value);
            }
        }

        private string _phoneNumber;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                SetProperty(ref _phoneNumber, value);
            }
        }

        private string _username;
        public string Username
        {
            get => _username;
            set
            {
                SetProperty(ref _username, value);
            }
        }

        private string _password;
        public string Password
        {
            get => _password;
            set
            {
                SetProperty(ref _password, value);
            }
        }

        // Title
        private string _usernameLabel;
        public string UsernameLabel
        {
            get => _usernameLabel;
            set
            {
                SetProperty(ref _usernameLabel, value);
            }
        }
        private string _passwordLabel;
        public string PasswordLabel
        {
            get => _passwordLabel;
            set
            {
                SetProperty(ref _passwordLabel, value);
            }
        }
        private string _forgotPasswordLabel;
        public string ForgotPasswordLabel
        {
            get => _forgotPasswordLabel;
            set
            {
                SetProperty(ref _forgotPasswordLabel, value);
            }
        }
        private string _loginLabel;
        public string LoginLabel
        {
            get => _loginLabel;
            set
            {
                SetProperty(ref _loginLabel, value);
            }
        }
        private string _loginAsGuestLabel;
        public string LoginAsGuestLabel
        {
            get => _loginAsGuestLabel;
            set
            {
                SetProperty(ref _loginAsGuestLabel, value);
            }
        }
        private string _noAccountLabel;
        public string NoAccountLabel
        {
            get => _noAccountLabel;
            set
            {
                SetProperty(ref _noAccountLabel, value);
            }
        }
        private string _registerLabel;
        public string RegisterLabel
        {
            get => _registerLabel;
            set
            {
                SetProperty(ref _registerLabel, value);
            }
        }
        private Country _selectedCountry;
        public Country SelectedCountry
        {
            get => _selectedCountry;
            set
            {
                SetProperty(ref _selectedCountry, value);
            }
        }

        #endregion
        #region Insert Commands

        private MvxCommand _loginByPhoneNumberCommand;
        public MvxCommand LoginByPhoneNumberCommand
        {
            get
            {
                // Each command below is created on its first read and then cached, so bindings
                // always get the same instance.
                _loginByPhoneNumberCommand = _loginByPhoneNumberCommand ?? new MvxCommand(OnLoginByPhoneNumberCommand);
                return _loginByPhoneNumberCommand;
            }
        }
        private MvxCommand _registerByPhoneNumberCommand;
        public MvxCommand RegisterByPhoneNumberCommand
        {
            get
            {
                _registerByPhoneNumberCommand = _registerByPhoneNumberCommand ?? new MvxCommand(OnRegisterByPhoneNumberCommand);
                return _registerByPhoneNumberCommand;
            }
        }
        private MvxCommand _guestLoginByPhoneNumberCommand;
        public MvxCommand GuestLoginByPhoneNumberCommand
        {
            get
            {
                _guestLoginByPhoneNumberCommand = _guestLoginByPhoneNumberCommand ?? new MvxCommand(OnGuestLoginByPhoneNumberCommand);
                return _guestLoginByPhoneNumberCommand;
            }
        }
        private MvxCommand _loginByUsernameCommand;
        public MvxCommand LoginByUsernameCommand
        {
            get
            {
                _loginByUsernameCommand = _loginByUsernameCommand ?? new MvxCommand(OnLoginByUsernameCommand);
                return _loginByUsernameCommand;
            }
        }
        private MvxCommand _registerByUsernameCommand;
        public MvxCommand RegisterByUsernameCommand
        {
            get
            {
                _registerByUsernameCommand = _registerByUsernameCommand ?? new MvxCommand(OnRegisterByUsernameCommand);
                return _registerByUsernameCommand;
            }
        }
        private MvxCommand _guestLoginByUsernameCommand;
        public MvxCommand GuestLoginByUsernameCommand
        {
            get
            {
                _guestLoginByUsernameCommand = _guestLoginByUsernameCommand ?? new MvxCommand(OnGuestLoginByUsernameCommand);
                return _guestLoginByUsernameCommand;
            }
        }
        private MvxCommand _forgotPasswordCommand;
        public MvxCommand ForgotPasswordCommand
        {
            get
            {
                _forgotPasswordCommand = _forgotPasswordCommand ?? new MvxCommand(OnForgotPasswordCommand);
                return _forgotPasswordCommand;
            }
        }
        private MvxCommand<Country> _selectCountryCommand;
        public MvxCommand<Country> SelectCountryCommand
        {
            get
            {
                _selectCountryCommand = _selectCountryCommand ?? new MvxCommand<Country>(OnSelectCountryCommand);
                return _selectCountryCommand;
            }
        }

        #endregion

        #region Insert Construction
        public LoginViewModel(IAccountService accountService, ISettingService settingService)
        {
            _accountService = accountService;
            _settingService = settingService;

            // Any LoginMessage published while this screen is alive closes it through
            // OnLoginSuccess.
            _loginMessageToken = Messenger.Subscribe<LoginMessage>(OnLoginSuccess);

            // The order matters: CheckFirstTimeLaunchApp must run after InitData so that on a
            // first launch its English texts overwrite the localized ones.
            InitData();
            CheckFirstTimeLaunchApp();
        }
        #endregion

        #region Insert Methods
        private void CheckFirstTimeLaunchApp()
        {
            IStorageHelper _storageHelper = Mvx.IoCProvider.Resolve<IStorageHelper>();
            // The screen counts as a first launch when the storage helper reports the app was
            // never launched before; only then are the hard-coded English labels and messages
            // applied.
            _isFirstTimeLaunchApp = !_storageHelper.IsAppAlreadyLaunchedOnce();
            if (_isFirstTimeLaunchApp)
            {
                UsernameLabel = "Username";
                PasswordLabel = "Password";
                ForgotPasswordLabel = "Forgot password?";
                LoginLabel = "Login";
                LoginAsGuestLabel = "Proceed without an account";
                NoAccountLabel = "Don’t you have an account?";
                RegisterLabel = "Register account";

                _invalidUsername = "Invalid username";
                _invalidPassword = "Invalid password. Password requires 6-20 characters, including at least 1 lower-case, 1 upper-case letter, and 1 number.";

                _wrongUsernameOrPassword = "Wrong username or password";
                _lockedAccount = "Your account has been locked. Please contact administrator.";
                _loginFailed = "Login failed, please try again.";
            }
        }

        private void InitData()
        {
            // The cached URL is shown at once so the screen is not blank while the server is asked
            // for the current image.
            var appData = AppDataLoader.AppData;
            BackgroudImage = new BackgroundImage
            {
                BackgroundImageUrl = appData.BackgroundImageUrl
            };

            // Runs in the background and is not awaited, so the constructor returns before the
            // image request completes. When the server URL differs from the cached one, the image
            // is replaced, bindings are told to reload LoginImageUrl, and the new URL is written
            // back to the app data so the next start shows it at once.
            Task.Factory.StartNew(async () =>
            {
                var imageResponse = await _settingService.GetLoginImage();
                if (imageResponse.BackgroundImageUrl != BackgroudImage.BackgroundImageUrl)
                {
                    BackgroudImage = imageResponse;

                    RaisePropertyChanged(() => LoginImageUrl);

                    appData.BackgroundImageUrl = BackgroudImage?.BackgroundImageUrl;
                    AppDataLoader.SaveData(appData);
                }
            });

            // Localized texts come from the base class Strings lookup; the forgot-password key
            // gets a question mark appended here.
            UsernameLabel = Strings["Username"];
            PasswordLabel = Strings["Password"];
            ForgotPasswordLabel = Strings["ForgotPassword"] + "?";
            LoginLabel = Strings["Login"];
            LoginAsGuestLabel = Strings["LoginAsGuest"];
            RegisterLabel = Strings["RegisterTitle"];
            NoAccountLabel = Strings["NoAccount"];
            _invalidUsername = Strings["InvalidUsername"];
            _invalidPassword = Strings["InvalidPassword"];
            _wrongUsernameOrPassword = Strings["WrongUsernameOrPassword"];
            _lockedAccount = Strings["LockedAccount"];
            _loginFailed = Strings["LoginFailed"];
        }

        protected override void UnRegisterEvent()
        {
        }

        #endregion

        #region Insert Commands
        #region Phone number command
        private async void OnLoginByPhoneNumberCommand()
        {
            // SetProperty raises a change only when the value changes, so the explicit raise below
            // notifies bindings even when the flag was already true from an earlier tap.
            IsLoginClicked = true;
            RaisePropertyChanged(() => IsLoginClicked);

            // Surrounding spaces are removed before validation and are kept in the bound property;
            // a null number stays null.
            PhoneNumber = PhoneNumber?.Trim();
            var phoneValidationError = ValidationHelper.ValidatePhoneNumber(PhoneNumber);

            // Only blank, regex-mismatch and valid results are handled here; any other validation
            // result ends the command with no message.
            switch (phoneValidationError)
            {
                case ValidationError.Blank:
                    ShowMessage(Strings["PhoneNumberBlankError"]);
                    break;

                case ValidationError.NotMatchRegex:
                    ShowMessage(Strings["PhoneNumberInValidError"]);
                    break;

                case ValidationError.None:
                    await CheckAndSendSms();
                    break;
            }
        }
        private async void OnGuestLoginByPhoneNumberCommand()
        {
            ShowIndicator();
            // Signs in with a fixed guest phone number and code. OnGuestLoginReceived later saves
            // the same pair as the login data.
            var loginAccountStatus = await _accountService.LoginByGuestPhoneNumber("0000000000", "123456");

            HideIndicator();

            OnGuestLoginReceived(loginAccountStatus);

        }
        #endregion

        #region User name command
        /// <summary>
        /// The username must be 6 to 20 characters of letters, digits, dot or underscore. It must
        /// contain a letter, must not start or end with a dot or underscore, and must not have two
        /// of them in a row. For example "john.doe1" passes, while "_john" and "ab" fail.
        /// </summary>
        private void OnLoginByUsernameCommand()
        {
            // Check regex
            if (!ValidationHelper.ValidateByRegex(Username, "^(?=.{6,20}$)(?![_.])(?!.*[_.]{2})(?=(?:.*[a-zA-Z]){1})[a-zA-Z0-9._]+(?<![_.])$"))
            {
                ShowMessage(_invalidUsername);

                return;
            }
            // The password must be 6 to 20 characters with at least one digit, one lower-case and
            // one upper-case letter, drawn from letters, digits and the listed symbols. For
            // example "Abc123" passes, while "abc123" fails for lack of an upper-case letter.
            if (!ValidationHelper.ValidateByRegex(Password, "^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])[a-zA-Z0-9!@#$%^&*()_+\\-=\\[\\]{};':\\\\|,.<>\\/?]{6,20}$"))
            {
                ShowMessage(_invalidPassword);

                return;
            }
            LoginByUsername(Username, Password);
        }
        /// <summary>
        /// The indicator covers only the service call; the status is then mapped to navigation or a
        /// message by OnLoginByUsernameReceived.
        /// </summary>
        private async void LoginByUsername(string username, string password)
        {
            ShowIndicator();

            var loginAccountStatus = await _accountService.LoginByUsername(username, password);
            HideIndicator();
            OnLoginByUsernameReceived(loginAccountStatus);
        }
        private void OnGuestLoginByUsernameCommand()
        {
            // Writes the backing fields directly, so no change notification is raised;
            // LoginByUsername then reads the guest values back through the properties, and the
            // format checks are not applied to them.
            _username = "Guest";
            _password = "Guest123";

            LoginByUsername(Username, Password);
        }
        private void OnRegisterByUsernameCommand()
        {
            NavigationService.Navigate<UsernameRegistrationViewModel>();
        }

        private void OnForgotPasswordCommand()
        {
            NavigationService.Navigate<ForgotPasswordViewModel>();
        }
        #endregion

        private void OnSelectCountryCommand(Country selectedCountry)
        {
            // Sets the backing field without raising a change, so bound views do not see the new
            // country until something else refreshes them.
            _selectedCountry = selectedCountry;
        }
        /// <summary>
        /// Waits one second under the indicator, then stores the number in DataModel for the
        /// verification step and asks the service to send an OTP. The parsed status picks the next
        /// step. Success opens phone verification with the selected country. NotFound shows a popup
        /// and opens phone registration only if the popup returns true. The other statuses show a
        /// message.
        /// </summary>
        private async Task<VerifyUserAppAccountStatus> CheckAndSendSms()
        {
            ShowIndicator();
            await Task.Delay(1000);
            // Check Sms
            DataModel.PhoneForLogin = PhoneNumber;
            var smsVerificationResponse = await _accountService.RequestSendingOTP(PhoneNumber);
            HideIndicator();
            var phoneSmsVerificationStatus = StatusHelper.ParserResponseMessage(smsVerificationResponse);
            switch (phoneSmsVerificationStatus)
            {
                case VerifyUserAppAccountStatus.Success:
                    await NavigationService.Navigate<PhoneVerificationViewModel, Country>(SelectedCountry);
                    break;

                case VerifyUserAppAccountStatus.NullOrEmpty:
                    ShowMessage(Strings["PhoneNumberBlankError"]);
                    break;

                case VerifyUserAppAccountStatus.NotFound:
                    if (await NavigationService.Navigate<PopupPhoneNotExistsViewModel, bool>())
                    {
                        await NavigationService.Navigate<PhoneRegistrationViewModel>();
                    }
                    break;

                case VerifyUserAppAccountStatus.Limit:
                    ShowMessage(Strings["VerifyPhoneNumber5TimesPerDay"]);
                    break;

                case VerifyUserAppAccountStatus.AccountLocked:
                    ShowMessage(Strings["LockedAccount"]);
                    break;

                default:
                    ShowMessage(string.Format(Strings["VerifyPhoneNumberInternalServerErrorWithoutCode"]));
                    break;
            }
            return phoneSmsVerificationStatus;
        }

        private void OnRegisterByPhoneNumberCommand()
        {
            NavigationService.Navigate<PhoneRegistrationViewModel>();
        }
        #endregion
        #region Insert Messages
        /// <summary>
        /// Unsubscribes first, so a second LoginMessage arriving while the screen closes does not
        /// close it again.
        /// </summary>
        private void OnLoginSuccess(LoginMessage obj)
        {
            Messenger.Unsubscribe<LoginMessage>(_loginMessageToken);
            NavigationService.Close(this);
        }

        #endregion

        /// <summary>
        /// Clears the phone field each time the view appears, including when returning from
        /// verification or registration screens.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Clear phone number input
            PhoneNumber = "";
        }

        /// <summary>
        /// On success the token, device id, fixed guest credentials and country are saved before
        /// the master view opens and this screen closes. Every other status shows the generic
        /// server-failure message.
        /// </summary>
        private void OnGuestLoginReceived(AccountStatus loginStatus)
        {
            if (loginStatus == AccountStatus.Success)
            {
                AppDataLoader.UpdateTokenData(DataModel.Token);
                AppDataLoader.UpdateDeviceId(Mvx.IoCProvider.Resolve<IDeviceInfo>().DeviceId);
                AppDataLoader.UpdateLoginData("0000000000", "123456");
                AppDataLoader.UpdateCountry(SelectedCountry);
                NavigationService.Navigate<MasterViewModel>();
                NavigationService.Close(this);
            }
            else
            {
                ShowMessage(Strings["ServerFailed"]);
            }
        }

        /// <summary>
        /// On a successful first launch the language is set to English in three places: the session
        /// DataModel, the I18N locale and the saved app data. The same data is then persisted as
        /// for the guest flow, except that the username and password saved are the ones typed.
        /// NotFound and UserLocked have their own messages. All other statuses show the generic
        /// login-failed text.
        /// </summary>
        private void OnLoginByUsernameReceived(AccountStatus loginStatus)
        {
            switch (loginStatus)
            {
                case AccountStatus.Success:
                    if (_isFirstTimeLaunchApp)
                    {
                        DataModel.Language = LanguageType.English;
                        I18N.Current.Locale = "English";   
                        AppDataLoader.UpdateLanguage(LanguageType.English);
                    }
                    AppDataLoader.UpdateTokenData(DataModel.Token);
                    AppDataLoader.UpdateDeviceId(Mvx.IoCProvider.Resolve<IDeviceInfo>().DeviceId);
                    AppDataLoader.UpdateLoginData(Username, Password);
                    AppDataLoader.UpdateCountry(SelectedCountry);
                    NavigationService.Close(this);
                    NavigationService.Navigate<MasterViewModel>();
                    break;
                case AccountStatus.NotFound:
                    ShowMessage(_wrongUsernameOrPassword);
                    break;
                case AccountStatus.UserLocked:
                    ShowMessage(_lockedAccount);
                    break;
                default:
                    ShowMessage(_loginFailed);
                    break;
            }
        }

        /// <summary>
        /// Receives the country passed when navigating here; it is later forwarded to phone
        /// verification and saved on a successful login.
        /// </summary>
        public void Prepare(Country country)
        {
            SelectedCountry = country;
        }

        protected override void OnBackCommand()
        {
           
        }
    }
}
