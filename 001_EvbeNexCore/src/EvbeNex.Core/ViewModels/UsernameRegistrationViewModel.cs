/*
 * Backs the username registration screen. It fills labels and error texts from the localized
 * Strings table, then on the app's first launch overwrites them with fixed English text. The
 * register command trims and checks username, email, password, confirmation and phone number in
 * that order, shows the first failing error and stops there. Once every check passes, it calls
 * AccountService.RegisterByUsername with the busy indicator shown, then maps the parsed response
 * status either to closing the view or to an error message. The license command opens the
 * terms-of-use popup for Country.CAM.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using MvvmCross;

namespace EvbeNex.Core.ViewModels
{
    public class UsernameRegistrationViewModel : BaseAccountViewModel
    {
        /// <summary>
        /// Used only by RegisterUserByUsername to send the registration request.
        /// </summary>
        private readonly IAccountService AccountService;

        /// <summary>
        /// True when IStorageHelper reports that the app has not been launched before; it decides
        /// whether the English defaults replace the localized text.
        /// </summary>
        private bool _isFirstTimeLaunchApp;
        /// <summary>
        /// These error texts are not bound; they are passed to ShowMessage only when the matching
        /// check fails.
        /// </summary>
        private string _usernameEmailExists;
        private string _phoneNumberInvalidError;
        private string _registerInternalServerError;
        private string _errorOccurred;
        private string _usernameInvalidError;
        private string _emailBlankError;
        private string _emailLengthError;
        private string _emailInvalidError;
        private string _passwordInvalidError;
        private string _confirmPasswordInvalidError;
        private string _passwordConfirmPasswordError;

        /// <summary>
        /// Backing fields for the bound label properties below, filled by InitData or by the
        /// English defaults.
        /// </summary>
        public string _registerTitle;
        public string _agreementTitle;
        public string _licenseTitle;
        public string _register;

        public string _enterUsername;
        public string _usernameTitle;

        public string _emailTitle;
        public string _enterEmail;

        public string _phoneNumberTitle;
        public string _enterPhoneNumber;

        public string _passwordTitle;
        public string _enterPassword;

        public string _confirmPasswordTitle;
        public string _enterConfirmPasswordTitle;
        public string _enterConfirmPassword;

        public string _fullNameTitle;
        public string _enterFullName;

        private string _phoneNumber;
        private string _username;
        private string _email;
        private string _password;
        private string _confirmPassword;
        private string _fullName;

        private ICommand _registerCommand;
        private ICommand _licenseCommand;

        public string RegisterTitle { get => _registerTitle; set => SetProperty(ref _registerTitle, value); }
        public string AgreementTitle { get => _agreementTitle; set => SetProperty(ref _agreementTitle, value); }
        public string LicenseTitle { get => _licenseTitle; set => SetProperty(ref _licenseTitle, value); }
        public string Register { get => _register; set => SetProperty(ref _register, value); }

        public string EnterUsername { get => _enterUsername; set => SetProperty(ref _enterUsername, value); }
        public string UsernameTitle { get => _usernameTitle; set => SetProperty(ref _usernameTitle, value); }

        public string EmailTitle { get => _emailTitle; set => SetProperty(ref _emailTitle, value); }
        public string EnterEmail { get => _enterEmail; set => SetProperty(ref _enterEmail, value); }

        public string PhoneNumberTitle { get => _phoneNumberTitle; set => SetProperty(ref _phoneNumberTitle, value); }
        public string EnterPhoneNumber { get => _enterPhoneNumber; set => SetProperty(ref _enterPhoneNumber, value); }

        public string PasswordTitle { get => _passwordTitle; set => SetProperty(ref _passwordTitle, value); }
        public string EnterPassword { get => _enterPassword; set => SetProperty(ref _enterPassword, value); }

        public string ConfirmPasswordTitle { get => _confirmPasswordTitle; set => SetProperty(ref _confirmPasswordTitle, value); }
        public string EnterConfirmPasswordTitle { get => _enterConfirmPasswordTitle; set => SetProperty(ref _enterConfirmPasswordTitle, value); }
        public string EnterConfirmPassword { get => _enterConfirmPassword; set => SetProperty(ref _enterConfirmPassword, value); }

        public string FullNameTitle { get => _fullNameTitle; set => SetProperty(ref _fullNameTitle, value); }
        public string EnterFullName { get => _enterFullName; set => SetProperty(ref _enterFullName, value); }

        public string PhoneNumber { get => _phoneNumber; set => SetProperty(ref _phoneNumber, value); }
        public string Username { get => _username; set => SetProperty(ref _username, value); }
        public string Email { get => _email; set => SetProperty(ref _email, value); }
        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string ConfirmPassword { get => _confirmPassword; set => SetProperty(ref _confirmPassword, value); }
        public string FullName { get => _fullName; set => SetProperty(ref _fullName, value); }

        /// <summary>
        /// Built on first read and then reused, so the button always binds to one command instance.
        /// </summary>
        public ICommand RegisterCommand
        {
            get =>
                _registerCommand ?? (_registerCommand = new MvxLockedButtonCommand(OnRegisterCommand));
        }

        public ICommand LicenseCommand
        {
            get =>
                _licenseCommand ?? (_licenseCommand = new MvxLockedButtonCommand(OnLicenseCommand));
        }

        public UsernameRegistrationViewModel(IAccountService accountService)
        {
            AccountService = accountService;
            // InitData must run before CheckFirstTimeLaunchApp. On first launch the second call
            // overwrites the localized values with English, and swapping the order would let the
            // localized text win.
            InitData();
            CheckFirstTimeLaunchApp();
        }

        private void CheckFirstTimeLaunchApp()
        {
            // Resolved from the MvvmCross IoC container at call time rather than passed into the
            // constructor.
            _isFirstTimeLaunchApp = !Mvx.IoCProvider.Resolve<IStorageHelper>().IsAppAlreadyLaunchedOnce();

            //Check if app is being first time launched
            if (_isFirstTimeLaunchApp)
            {
                #region Init data in English

                _errorOccurred = "An error occurred!";

                EnterUsername = "Username";
                UsernameTitle = "Username";

                EmailTitle = "Email";
                EnterEmail = "Email";

                PhoneNumberTitle = "Phone number";
                EnterPhoneNumber = "Phone number";

                PasswordTitle = "Password";
                EnterPassword = "Password";

                ConfirmPasswordTitle = "Confirm password";
                EnterConfirmPasswordTitle = "Confirm Password";
                EnterConfirmPassword = "Confirm Password";

                FullNameTitle = "Full name";
                EnterFullName = "Full name";

                _usernameEmailExists = " Username and Email already exist, please use other ones";
                _phoneNumberInvalidError = "Mobile phone number is invalid. Please enter again.";
                _registerInternalServerError = "Failed to register. Please contact administrator";
                _usernameInvalidError = "Username is invalid. Please enter again.";
                _emailBlankError = "Please enter Email.";
                _emailLengthError = "Please enter Email with length less than 255 characters.";
                _emailInvalidError = "Email is invalid. Please enter again.";
                _passwordInvalidError = "Invalid password. It requires 6-20 characters, including 1 lower-case and upper-case characters.";
                _confirmPasswordInvalidError = "Invalid confirm password. It requires 6-20 characters, including 1 lower-case and upper-case characters.";
                _passwordConfirmPasswordError = "Confirm password is not match with password. Please enter again.";

                // RegisterTitle is the upper-cased Register label, e.g. "Register" becomes
                // "REGISTER", matching the ToUpper applied to the localized value in InitData.
                RegisterTitle = "Register".ToUpper();
                AgreementTitle = "I agree to ";
                LicenseTitle = "Terms of Use";
                Register = "Register";
                #endregion
            }
        }

        private void InitData()
        {
            // Most keys are the property names via nameof, but title properties use the input
            // field's name. For example, UsernameTitle reads Strings["Username"], and both
            // ConfirmPasswordTitle and EnterConfirmPasswordTitle read Strings["ConfirmPassword"].
            _errorOccurred = Strings["ErrorOccurred"];
            EnterUsername = Strings[nameof(EnterUsername)];
            UsernameTitle = Strings[nameof(Username)];
            EmailTitle = Strings[nameof(Email)];
            EnterEmail = Strings[nameof(EnterEmail)];
            PhoneNumberTitle = Strings[nameof(PhoneNumber)];
            EnterPhoneNumber = Strings[nameof(EnterPhoneNumber)];
            PasswordTitle = Strings[nameof(Password)];
            EnterPassword = Strings[nameof(EnterPassword)];
            ConfirmPasswordTitle = Strings[nameof(ConfirmPassword)];
            EnterConfirmPasswordTitle = Strings[nameof(ConfirmPassword)];
            EnterConfirmPassword = Strings[nameof(EnterConfirmPassword)];
            FullNameTitle = Strings[nameof(FullName)];
            EnterFullName = Strings[nameof(EnterFullName)];

            // Error texts use literal keys, looked up exactly as written, including the capital V
            // in PhoneNumberInValidError.
            _usernameEmailExists = Strings["UsernameEmailExists"];
            _phoneNumberInvalidError = Strings["PhoneNumberInValidError"];
            _registerInternalServerError = Strings["RegisterInternalServerError"];
            _usernameInvalidError = Strings["UsernameInvalidError"];
            _emailBlankError = Strings["EmailBlankError"];
            _emailLengthError = Strings["EmailLengthError"];
            _emailInvalidError = Strings["EmailInvalidError"];
            _passwordInvalidError = Strings["PasswordInvalidError"];
            _confirmPasswordInvalidError = Strings["ConfirmPasswordInvalidError"];
            _passwordConfirmPasswordError = Strings["PasswordConfirmPasswordError"];

            // The title is read from the table with the key "Register" before the Register
            // property is set, so it does not depend on the property's current value.
            RegisterTitle = Strings[nameof(Register)].ToUpper();
            AgreementTitle = Strings[nameof(AgreementTitle)];
            LicenseTitle = Strings[nameof(LicenseTitle)];
            Register = Strings[nameof(Register)];
        }

        private void OnLicenseCommand()
        {
            // Opens the terms-of-use popup with the fixed Country.CAM parameter.
            NavigationService.Navigate<PopupTermOfUseViewModel, Country>(Country.CAM);
        }

        /// <summary>
        /// This view model has no events to release, so the override is empty.
        /// </summary>
        protected override void UnRegisterEvent()
        {

        }

        private async void OnRegisterCommand()
        {
            // The trimmed value is written back to the bound property, so the input shows it; a
            // null stays null through the ?. operator.
            Username = Username?.Trim();
            // The username must be 6-20 characters of letters, digits, '.' or '_'. It must contain
            // at least one letter, must not start or end with '.' or '_', and must not have two of
            // those in a row. For example, "john.doe1" passes, while "_john" and "jo..hn" fail.
            if (!ValidationHelper.ValidateByRegex(Username, "^(?=.{6,20}$)(?![_.])(?!.*[_.]{2})(?=(?:.*[a-zA-Z]){1})[a-zA-Z0-9._]+(?<![_.])$"))
            {
                ShowMessage(_usernameInvalidError);
                return;
            }

            Email = Email?.Trim();
            // Blank, Length and NotMatchRegex each show their own text and stop. Any other result
            // falls to default, where the remaining checks run.
            switch (ValidationHelper.ValidateEmail(Email))
            {
                case ValidationError.Blank:
                    ShowMessage(_emailBlankError);
                    return;

                case ValidationError.Length:
                    ShowMessage(_emailLengthError);
                    return;

                case ValidationError.NotMatchRegex:
                    ShowMessage(_emailInvalidError);
                    return;

                default:
                    // The password needs 6-20 characters from letters, digits and the listed
                    // symbols, with at least one digit, one lower-case and one upper-case letter.
                    // For example, "Abcde1" passes, but "abcdef1" fails for having no upper-case
                    // letter.
                    if (!ValidationHelper.ValidateByRegex(Password, "^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])[a-zA-Z0-9!@#$%^&*()_+\\-=\\[\\]{};':\\\\|,.<>\\/?]{6,20}$"))
                    {
                        ShowMessage(_passwordInvalidError);
                        return;
                    }
                    // The confirmation is checked against the same pattern first, so a malformed
                    // confirmation reports its own error before the equality check.
                    if (!ValidationHelper.ValidateByRegex(ConfirmPassword, "^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])[a-zA-Z0-9!@#$%^&*()_+\\-=\\[\\]{};':\\\\|,.<>\\/?]{6,20}$"))
                    {
                        ShowMessage(_confirmPasswordInvalidError);
                        return;
                    }

                    // An exact, case-sensitive comparison; it is reached only when both values
                    // already match the pattern.
                    if (ConfirmPassword != Password)
                    {
                        ShowMessage(_passwordConfirmPasswordError);
                        return;
                    }

                    PhoneNumber = PhoneNumber?.Trim();
                    // Only NotMatchRegex stops registration here; any other result from
                    // ValidatePhoneNumber lets it go on.
                    switch (ValidationHelper.ValidatePhoneNumber(PhoneNumber))
                    {
                        case ValidationError.NotMatchRegex:
                            ShowMessage(_phoneNumberInvalidError);
                            return;
                    }

                    // The full name is only trimmed and gets no check, so null or empty values are
                    // sent as they are.
                    FullName = FullName?.Trim();

                    await RegisterUserByUsername();

                    break;
            }
        }

        private async Task RegisterUserByUsername()
        {
            // The indicator stays up for the request plus a fixed 1000 ms delay, so it remains
            // visible about one second after the response arrives.
            ShowIndicator();

            var response = await AccountService.RegisterByUsername(PhoneNumber, Username, Email, Password, FullName);

            await Task.Delay(1000);

            HideIndicator();

            // ParserResponseMessage turns the response into a VerifyUserAppAccountStatus.
            // UserConflict and InternalServerError show their own texts, and any unlisted status
            // shows the generic error.
            switch (response.ParserResponseMessage())
            {
                case VerifyUserAppAccountStatus.UserNotLogin:

                    // UserNotLogin is the only status that leaves this screen; every other branch
                    // keeps the entered values so the user can try again.
                    await NavigationService.Close(this);

                    break;

                case VerifyUserAppAccountStatus.UserConflict:

                    ShowMessage(_usernameEmailExists);

                    break;

                case VerifyUserAppAccountStatus.InternalServerError:

                    ShowMessage(_registerInternalServerError);

                    break;
                default:

                    ShowMessage(_errorOccurred);

                    break;
            }
        }
    }
}
