/*
 * First step of the password reset. It checks the username and email, asks the account service to
 * send a verification code by email, and then opens VerificationCodeViewModel with both values.
 * That screen returns a bool, and only true, which means the password was updated further down the
 * chain, closes this screen. A false result, for example after going back, keeps this screen open
 * with its input. Each failure status shows its own message and leaves the user here to try again.
 */
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;

namespace EvbeNex.Core.ViewModels.Accounts.ForgotPasswords
{
    /// <summary>
    /// Step 1 of the password reset: username and email, a verification code is sent by email
    /// </summary>
    public class ForgotPasswordViewModel : BaseAccountViewModel
    {
        #region variables

        private readonly IAccountService _accountService;
        private string _username;
        private string _email;
        private ICommand _continueCommand;

        #endregion

        #region properties

        public string Title => Strings["ForgotPassword"].ToUpper();
        public string UsernameLabel => Strings["Username"];
        public string EmailLabel => Strings["Email"];
        public string SendCodeViaEmailMessage => Strings["SendCodeViaEmailMessage"];
        public string ContinueLabel => Strings["Continue"];

        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new MvxLockedButtonCommand(OnContinueCommand));

        #endregion

        #region constructor

        public ForgotPasswordViewModel(IAccountService accountService)
        {
            _accountService = accountService;
        }

        #endregion

        #region methods

        private async void OnContinueCommand()
        {
            // The trimmed values are written back, so the fields show what gets checked and sent.
            Username = Username?.Trim();
            Email = Email?.Trim();
            // Both checks share one message, so the user isn't told whether the username or the
            // email is wrong.
            if (!ValidationHelper.ValidateByRegex(Username, ConstVariables.UsernameRegex)
                || ValidationHelper.ValidateEmail(Email) != ValidationError.None)
            {
                ShowMessage(Strings["InvalidUsernameOrEmail"]);
                return;
            }

            ShowIndicator();
            // The indicator is hidden after the await whatever the status, so every branch below
            // runs with it hidden.
            var status = await _accountService.RequestForgotPasswordOTP(Username, Email);
            HideIndicator();

            switch (status)
            {
                case AccountStatus.Success:
                    var info = new ForgotPasswordInfo { Username = Username, Email = Email };
                    // Navigate completes only when the verification screen closes with its result.
                    if (await NavigationService.Navigate<VerificationCodeViewModel, ForgotPasswordInfo, bool>(info))
                    {
                        await NavigationService.Close(this);
                    }
                    break;

                // An unknown username and email pair gets the same message as invalid input.
                case AccountStatus.NotFound:
                    ShowMessage(Strings["InvalidUsernameOrEmail"]);
                    break;

                case AccountStatus.UserLocked:
                    ShowMessage(Strings["LockedAccount"]);
                    break;

                default:
                    ShowMessage(Strings["ErrorOccurred"]);
                    break;
            }
        }

        /// <summary>
        /// This screen has no event subscriptions, so there is nothing to unregister.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }

        #endregion
    }
}
