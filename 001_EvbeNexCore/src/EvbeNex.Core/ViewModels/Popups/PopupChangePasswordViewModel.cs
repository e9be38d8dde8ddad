/*
 * Checks the three password fields and asks the account service to change the password. The OK
 * handler stops at the first check that fails and shows its own message for it. The checks run in
 * this order: the current password is empty, the new password does not match
 * ConstVariables.PasswordRegex, and the confirmation differs from the new password. After the
 * call, the HTTP status of the response picks the message. Only OK goes on to the base OK
 * handling.
 */
using System.Net;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to change the password of a username account (Cambodia)
    /// </summary>
    public class PopupChangePasswordViewModel : PopupViewModel
    {
        #region variables

        private readonly IAccountService _accountService;
        private string _currentPassword;
        private string _newPassword;
        private string _confirmPassword;

        #endregion

        #region properties

        public string Title => Strings["ChangePassword"].ToUpper();
        public string CurrentPasswordLabel => Strings["CurrentPassword"];
        public string NewPasswordLabel => Strings["NewPassword"];
        public string ConfirmPasswordLabel => Strings["ConfirmPassword"];

        public string CurrentPassword
        {
            get => _currentPassword;
            set => SetProperty(ref _currentPassword, value);
        }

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

        #endregion

        #region constructor

        public PopupChangePasswordViewModel(IAccountService accountService)
        {
            _accountService = accountService;
        }

        #endregion

        #region methods

        protected override async void OnOkClickHandler()
        {
            if (string.IsNullOrEmpty(CurrentPassword))
            {
                ChildMasterViewModel?.ShowMessage(Strings["CurrentPasswordBlankError"]);
                return;
            }

            // Only the new password is tested against the pattern. The confirmation must equal it
            // in the next step, so it needs no pattern test of its own.
            if (!ValidationHelper.ValidateByRegex(NewPassword, ConstVariables.PasswordRegex))
            {
                ChildMasterViewModel?.ShowMessage(Strings["InvalidPassword"]);
                return;
            }

            // The C# string operator compares ordinally, so case and spaces count: "Abc1" and
            // "abc1" are treated as a mismatch.
            if (NewPassword != ConfirmPassword)
            {
                ChildMasterViewModel?.ShowMessage(Strings["NotMatchedPassword"]);
                return;
            }

            // Every ChildMasterViewModel call here is null-conditional. With no master, the
            // indicator and the messages are skipped, but the request is still sent.
            ChildMasterViewModel?.ShowIndicator();
            var response = await _accountService.ChangePassword(CurrentPassword, NewPassword);
            ChildMasterViewModel?.HideIndicator();

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    // The success message is shown before the base OK handling runs.
                    ChildMasterViewModel?.ShowMessage(Strings["PasswordUpdatedSuccessfully"]);
                    base.OnOkClickHandler();
                    break;

                // Both 400 and 401 are read as a wrong current password. Any other status, such as
                // 500, shows the general error. Neither path reaches the base OK handling.
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.Unauthorized:
                    ChildMasterViewModel?.ShowMessage(Strings["WrongCurrentPassword"]);
                    break;

                default:
                    ChildMasterViewModel?.ShowMessage(Strings["ErrorOccurred"]);
                    break;
            }
        }

        protected override void UnRegisterEvent()
        {
        }

        #endregion
    }
}
