/*
 * Shows account details for one account kind: the current user's username, a fixed password
 * placeholder, and a command that opens the change-password popup.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.Models.Localization;

using MvvmCross.Commands;

using System;

namespace EvbeNex.Core.ViewModels.Settings.AccountInfos
{
    public class CamAccountInfoViewModel : BaseAccountInfoViewModel
    {
        public string PasswordValue => "Password";
        public String UsernameValue => CurrentUser?.Username;

        private MvxCommand _passwordChangeCommand;
        /// <summary>
        /// The command is created on first access and cached, so bindings share one instance.
        /// </summary>
        public MvxCommand PasswordChangeCommand => _passwordChangeCommand ?? (_passwordChangeCommand = new MvxLockedButtonCommand(OnPasswordChangeCommand));

        public CamAccountInfoViewModel(IAccountService accountService) : base(accountService)
        {
        }

        protected override void UpdateAccountInfoProperties()
        {
            base.UpdateAccountInfoProperties();

            // UsernameValue is computed from CurrentUser, so it gets its own change notification
            // after the base refresh.
            RaisePropertyChanged(() => UsernameValue);
        }

        void OnPasswordChangeCommand()
        {
            NavigationService.Navigate<PopupChangePasswordViewModel>();
        }

    }
}
