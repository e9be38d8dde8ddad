/*
 * Drives the phone-number registration screen: it trims and checks the entered number locally,
 * then asks the account service to register it and turns the returned status into a localized
 * message. The register command validates first, and only a number that passes reaches
 * CheckAndSendSms, which stores the number in DataModel.PhoneForLogin and calls the service. On
 * Success the screen closes itself and opens phone verification. The license command opens the
 * terms-of-use popup for Country.VN, and all labels come from the Strings lookup.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Accounts
{
    public class PhoneRegistrationViewModel : BaseAccountViewModel
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and used by CheckAndSendSms to send the registration
        /// request.
        /// </summary>
        IAccountService AccountService;
        #endregion

        #region Observable Properties

        private string _phoneNumberText;
        /// <summary>
        /// Set to true at the start of every register attempt and not cleared anywhere in this
        /// class.
        /// </summary>
        private bool _isRegisterClicked;

        /// <summary>
        /// Upper-cases the localized "Register" text, while the Register property returns the same
        /// text unchanged.
        /// </summary>
        public string RegisterTitle
        {
            get
            {
                return Strings["Register"].ToUpper();
            }
        }

        public string PhoneRegistrationTitle
        {
            get
            {
                return Strings["PhoneRegistrationTitle"];
            }
        }

        public string AgreementTitle
        {
            get
            {
                return Strings["AgreementTitle"];
            }
        }

        public string LicenseTitle
        {
            get
            {
                return Strings["LicenseTitle"];
            }
        }

        public string Register
        {
            get
            {
                return Strings["Register"];
            }
        }

        /// <summary>
        /// Raises change notification on every assignment, including the trim in OnRegisterCommand,
        /// so the view shows the trimmed value.
        /// </summary>
        public string PhoneNumberText
        {
            get
            {
                return _phoneNumberText;
            }
            set
            {
                _phoneNumberText = value;
                RaisePropertyChanged(() => PhoneNumberText);
            }
        }

        public bool IsRegisterClicked
        {
            get => _isRegisterClicked;
            set
            {
                SetProperty(ref _isRegisterClicked, value);
            }
        }
        #endregion

        #region Insert Commands

        private ICommand _registerCommand;

        public ICommand RegisterCommand
        {
            // Created on first read and reused afterwards, so every binding gets the same command
            // instance wrapping OnRegisterCommand.
            get => _registerCommand ?? (_registerCommand = new MvxLockedButtonCommand(OnRegisterCommand));
        }

        private ICommand _licenseCommand;

        public ICommand LicenseCommand
        {
            get => _licenseCommand ?? (_licenseCommand = new MvxLockedButtonCommand(OnLicenseCommand));
        }

        #endregion

        #region Insert Construction
        /// <summary>
        /// Prefills the input from DataModel.PhoneForLogin, which CheckAndSendSms writes, so a
        /// number from an earlier attempt appears in the field.
        /// </summary>
        public PhoneRegistrationViewModel(IAccountService accountService)
        {
            AccountService = accountService;
            PhoneNumberText = DataModel.PhoneForLogin;
        }
        #endregion

        #region Insert Methods
        private void OnLicenseCommand()
        {
            NavigationService.Navigate<PopupTermOfUseViewModel, Country>(Country.VN);
        }

        protected override void UnRegisterEvent()
        {
           
        }
        #endregion

        #region Insert Commands

        /// <summary>
        /// Blank and regex failures show a message and stop without calling the service; only
        /// ValidationError.None reaches CheckAndSendSms, and any other validation result does
        /// nothing.
        /// </summary>
        private async void OnRegisterCommand()
        {
            IsRegisterClicked = true;
            RaisePropertyChanged(() => IsRegisterClicked);

            // Trimming before validation means "  0912 " is checked as "0912"; a null number stays
            // null because the null-conditional operator skips Trim.
            PhoneNumberText = PhoneNumberText?.Trim();

            var phoneValidationError = ValidationHelper.ValidatePhoneNumber(PhoneNumberText);

            switch (phoneValidationError)
            {
                case ValidationError.Blank:
                    ShowMessage(Strings["PhoneNumberBlankError"]);
                    break;

                case ValidationError.NotMatchRegex:
                    ShowMessage(Strings["PhoneNumberInValidError"]);
                    break;

                case ValidationError.None:
                    IsIndicatorShown = true;
                    var data = await CheckAndSendSms();
                    if (data == VerifyUserAppAccountStatus.Success)
                    {
                        // This screen is closed before the verification screen is opened.
                        await NavigationService.Close(this);
                        await NavigationService.Navigate<PhoneVerificationViewModel>();
                    }
                    break;
            }
        }

        #endregion

        #region Insert Async method

        /// <summary>
        /// Shows a message for every non-success outcome itself and returns the parsed status, so
        /// OnRegisterCommand only has to decide whether to move on.
        /// </summary>
        private async Task<VerifyUserAppAccountStatus> CheckAndSendSms()
        {
            ShowIndicator();

            var model = new FullInforRegisterBindingModel()
            {
                PhoneNumber = PhoneNumberText,
                UserRole = UserRole.EndUser,

            };

            // Saved before the request is sent, so the number is kept for later screens even when
            // registration fails.
            DataModel.PhoneForLogin = PhoneNumberText;

            var response = await AccountService
                .RegisterByPhoneNumber(PhoneNumberText);
           
            // Adds a fixed one-second wait after the response arrives and before the indicator is
            // hidden.
            await Task.Delay(1000);

            HideIndicator();

            if (response.Data != null)
            {
                int.Parse(response.Data.ToString());
            }

            // StatusHelper turns the response into a VerifyUserAppAccountStatus, and each known
            // failure maps to its own localized message.
            var phoneUniqueStatus = StatusHelper.ParserResponseMessage(response);

            switch (phoneUniqueStatus)
            {
                case VerifyUserAppAccountStatus.NullOrEmpty:
                    ShowMessage(Strings["PhoneNumberBlankError"]);
                    break;

                case VerifyUserAppAccountStatus.Exists:
                    ShowMessage(Strings["PhoneNumberExists"]);
                    break;

                case VerifyUserAppAccountStatus.NotFound:
                    ShowMessage(Strings["VerifyPhoneNumberNotFound"]);
                    break;

                case VerifyUserAppAccountStatus.Conflict:
                    ShowMessage(Strings["VerifyPhoneNumberConflict"]);
                    break;

                case VerifyUserAppAccountStatus.InValidPhone:
                    ShowMessage(Strings["PhoneNumberInValidError"]);
                    break;

                case VerifyUserAppAccountStatus.Limit:
                    ShowMessage(Strings["VerifyPhoneNumber5TimesPerDay"]);
                    break;

                case VerifyUserAppAccountStatus.Success:
                    break;

                // Any status not listed above gets the generic server-error message.
                default:
                    ShowMessage(string.Format(Strings["VerifyPhoneNumberInternalServerErrorWithoutCode"]));
                    break;
            }

            return phoneUniqueStatus;
        }
        #endregion
    }
}
