/*
 * Third step of the password reset. It checks the new password against PasswordRegex, checks that
 * the confirmation matches, and asks the account service to set the password for the username from
 * Prepare. The result is handed back through CloseCompletionSource: true after a successful update
 * and false when going back. That is how VerificationCodeViewModel's awaited Navigate learns the
 * outcome. Prepare must have run before Continue, because the username is read from
 * _forgotPasswordInfo.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Accounts.ForgotPasswords
{
    /// <summary>
    /// Step 3 of the password reset: the new password; returns true once it is updated
    /// </summary>
    public class UpdatePasswordViewModel : BaseAccountViewModel, IMvxViewModel<ForgotPasswordInfo, bool>
    {
        #region variables

        private readonly IAccountService _accountService;
        private ForgotPasswordInfo _forgotPasswordInfo;
        private string _newPassword;
        private string _confirmPassword;
        private ICommand _continueCommand;

        #endregion

        #region properties

        /// <summary>
        /// Set by the navigation service; the bool put into it completes the Navigate call awaited
        /// by the caller.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public string Title => Strings["NewPassword"].ToUpper();
        public string EnterNewPassword => Strings["EnterNewPassword"];
        public string NewPasswordLabel => Strings["NewPassword"];
        public string ConfirmPasswordLabel => Strings["ConfirmPassword"];
        public string ContinueLabel => Strings["Continue"];

        public string NewPassword
        {
            get => _newPassword;
            set => SetProperty(ref _newPassword, value);
        }

        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => SetProperty(ref _confirmPassword, value);
        }

        public ICommand ContinueCommand => _continueCommand ?? (_continueCommand = new MvxLockedButtonCommand(OnContinueCommand));

        #endregion

        #region constructor

        public UpdatePasswordViewModel(IAccountService accountService)
        {
            _accountService = accountService;
        }

        #endregion

        #region methods

        public void Prepare(ForgotPasswordInfo parameter)
        {
            // Only the username from this info is used here.
            _forgotPasswordInfo = parameter;
        }

        private async void OnContinueCommand()
        {
            // The password is not trimmed, so spaces count toward the regex and the match with the
            // confirmation. A null password fails here, because ValidateByRegex returns false for
            // null.
            if (!ValidationHelper.ValidateByRegex(NewPassword, ConstVariables.PasswordRegex))
            {
                ShowMessage(Strings["InvalidPassword"]);
                return;
            }

            // This is an exact, case-sensitive comparison: "Abc123" and "abc123" don't match.
            if (NewPassword != ConfirmPassword)
            {
                ShowMessage(Strings["NotMatchedPassword"]);
                return;
            }

            ShowIndicator();
            var status = await _accountService.CreatePassword(_forgotPasswordInfo.Username, NewPassword);
            HideIndicator();

            // Any other status leaves the screen open with its input, so the user can try again.
            if (status == AccountStatus.Success)
            {
                ShowMessage(Strings["PasswordUpdatedSuccessfully"]);
                CloseWithResult(true);
            }
            else
            {
                ShowMessage(Strings["ErrorOccurred"]);
            }
        }

        private void CloseWithResult(bool result)
        {
            // TrySetResult does nothing if a result is already set, so a second close doesn't
            // throw.
            CloseCompletionSource?.TrySetResult(result);
            NavigationService.Close(this);
        }

        protected override void OnBackCommand()
        {
            CloseIndicator();
            // Going back returns false, so the verification screen stays open instead of closing
            // too.
            CloseWithResult(false);
        }

        protected override void UnRegisterEvent()
        {
        }

        #endregion
    }
}
