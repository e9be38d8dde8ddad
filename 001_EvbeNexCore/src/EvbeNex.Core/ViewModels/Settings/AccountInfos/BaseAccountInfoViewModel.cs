/*
 * Shows the signed-in user's account details on a settings page and runs the logout, edit and
 * account-deletion flows. The constructor subscribes to UpdateUserInfoMessage and starts a load
 * through the account service. Each load stores the result in CurrentUser and raises change
 * notifications for the value properties. Those properties read CurrentUser with null-conditional
 * access, so they stay null until data arrives. Deletion asks for confirmation in a popup and
 * calls the service; on an OK status it logs out by navigating to login, sending logs, clearing
 * cached data and filter statics, and publishing LogoutMessage.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Models;
using EvbeNex.Core.Messages;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.Models.Localization;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Core.ViewModels.Settings.EditAccountInfos;

using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

using System;
using System.Net;
using System.Threading.Tasks;

namespace EvbeNex.Core.ViewModels.Settings.AccountInfos
{
    public abstract class BaseAccountInfoViewModel : ChildDetailViewModel
    {
        // local
        protected UserDto CurrentUser;

        // services
        private IAccountService _accountService;
        /// <summary>
        /// Kept in a field because MvvmCross messenger subscriptions are weak by default and are
        /// dropped once their token is garbage collected.
        /// </summary>
        private MvxSubscriptionToken _updateUserInfoMessageToken;

        // properties
        public string Logout => Strings[LocalizedTextKey.Logout];
        public string Account => Strings[LocalizedTextKey.Account].ToUpper();
        public string Change => Strings[LocalizedTextKey.Change];
        public string FullName => Strings[LocalizedTextKey.FullName];
        public string Phone => Strings[LocalizedTextKey.Phone];
        public string Email => Strings[LocalizedTextKey.Email];
        public string Address => Strings[LocalizedTextKey.Address];
        public string Location => Strings[LocalizedTextKey.Province];
        public string FullNameValue => CurrentUser?.FullName;
        public string PhoneValue => CurrentUser?.PhoneNumber;
        public string EmailValue => CurrentUser?.Email;
        public string AddressValue => CurrentUser?.Address;
        public string LocationValue => CurrentUser?.Location?.Name;

        private MvxCommand _logoutCommand;
        /// <summary>
        /// Each command is built on its first read and reused after that; MvxLockedButtonCommand
        /// wraps the handler.
        /// </summary>
        public MvxCommand LogoutCommand => _logoutCommand ?? (_logoutCommand = new MvxLockedButtonCommand(OnLogoutCommand));

        private MvxCommand _changeInfoCommand;
        public MvxCommand ChangeInfoCommand => _changeInfoCommand ?? (_changeInfoCommand = new MvxLockedButtonCommand(OnChangeInfoCommand));

        private MvxCommand _requestAccountDeletionCommand;
        public MvxCommand RequestAccountDeletionCommand => _requestAccountDeletionCommand ?? (_requestAccountDeletionCommand = new MvxLockedButtonCommand(OnRequestAccountDeletionCommand));

        // constructor
        public BaseAccountInfoViewModel(IAccountService accountService)
        {
            this._accountService = accountService;

            // messenger
            _updateUserInfoMessageToken = this.Messenger.Subscribe<UpdateUserInfoMessage>(OnUpdateUserInfoMessage);

            // GetData is async void, so the constructor returns before the user is loaded, and
            // bindings see null values until UpdateAccountInfoProperties runs.
            GetData();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Runs every time the page becomes active: it sets the shared master header title and
            // hides three header icons, which other pages may have turned on.
            MasterViewModel.Instance.Title = Strings[LocalizedTextKey.AccountInfo].ToUpper();
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        private void OnUpdateUserInfoMessage(UpdateUserInfoMessage obj)
        {
            GetData();
        }

        /// <summary>
        /// Called from the constructor and on every UpdateUserInfoMessage, so an edit made
        /// elsewhere refreshes this page. The indicator is hidden only after the properties are
        /// raised.
        /// </summary>
        private async void GetData()
        {
            ChildMasterViewModel.ShowIndicator(null);

            CurrentUser = await _accountService.GetUserInfo();

            UpdateAccountInfoProperties();

            ChildMasterViewModel.HideIndicator();
        }

        /// <summary>
        /// Only the value properties are raised, because the label properties don't depend on
        /// CurrentUser. Derived classes can override this to raise more.
        /// </summary>
        protected virtual void UpdateAccountInfoProperties()
        {
            RaisePropertyChanged(() => FullNameValue);
            RaisePropertyChanged(() => PhoneValue);
            RaisePropertyChanged(() => EmailValue);
            RaisePropertyChanged(() => AddressValue);
            RaisePropertyChanged(() => LocationValue);
        }

        private void OnLogoutCommand()
        {
            NavigationService.Navigate<PopupLogoutViewModel, string>(Strings[LocalizedTextKey.LogoutConfirmQuestion]);
        }

        void OnChangeInfoCommand()
        {
            // Passes the CurrentUser instance as it is now, which is null if the first load hasn't
            // finished.
            NavigationService.Navigate<BaseEditAccountInfoViewModel, UserDto>(CurrentUser);
        }

        private async void OnRequestAccountDeletionCommand()
        {
            // Only a true result from the popup goes on to the deletion request.
            var isOk = await NavigationService.Navigate<PopupRequestAccountDeletionViewModel, BasePopupContainer, bool>(new BasePopupContainer(Strings[LocalizedTextKey.RequestAccountDeletion].ToUpper(), Strings[LocalizedTextKey.RequestAccountDeletionMessage]));
            if (isOk)
            {
                var statusCode = await DeleteAccount();
                // Any status other than 200 shows the failure message and keeps the session.
                if (statusCode == HttpStatusCode.OK)
                {
                    DoLogOut();
                }
                else
                {
                    ChildMasterViewModel.ShowMessage(Strings[LocalizedTextKey.DeleteAccountFailed]);
                }
            }
        }

        private async Task<HttpStatusCode> DeleteAccount()
        {
            ChildMasterViewModel.ShowIndicator(null);

            var resMsg = await _accountService.DeleteAccount();

            ChildMasterViewModel.HideIndicator();

            // Only the status code is returned; the response body isn't read here.
            return resMsg.StatusCode;
        }

        private void DoLogOut()
        {
            // Navigation reads DataModel.CurrentUser.Country, which is not this class's
            // CurrentUser field, before ClearLocalData clears DataModel, so this order must stay.
            NavigationService.Navigate<LoginViewModel, EvbeNex.Shared.Enums.Country>(DataModel.CurrentUser.Country);
            Mvx.IoCProvider.Resolve<ILogHelper>().SendLogs();
            ClearLocalData();
            this.Messenger.Publish(new LogoutMessage(this));
        }

        private void ClearLocalData()
        {
            AppDataLoader.ClearAccountData();
            DataModel.ClearAllData();
            // These static filter values are reset so the next login doesn't start with the
            // previous user's filters.
            QuestionFilterViewModel._curentFilterContentValue = null;
            ProductFilterViewModel._currentProductName = null;
            TutorialFilterViewModel._currentProductName = null;
        }

        /// <summary>
        /// Left empty, so the messenger token stays held for the view model's lifetime.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }

    }
}
