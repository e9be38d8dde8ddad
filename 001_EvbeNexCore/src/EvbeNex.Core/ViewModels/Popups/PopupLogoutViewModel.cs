/*
 * Confirms logout using a message passed to Prepare. On OK it navigates to the login screen with
 * the current user's country, sends logs, ends the server session, unregisters the device, clears
 * local account data and publishes a LogoutMessage.
 */
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Core.ViewModels.Support;
using MvvmCross;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupLogoutViewModel : PopupViewModel<string>
    {
        private string _popupMessage;

        /// <summary>
        /// Injected through the constructor; DoLogout uses it to end the session and unregister the
        /// device.
        /// </summary>
        protected readonly IAccountService AccountService;
      
        public virtual string Title => Strings["Logout"].ToUpper();

        public string PopupMessage
        {
            get => _popupMessage;
            set => SetProperty(ref _popupMessage, value);
        }

        public PopupLogoutViewModel(IAccountService accountService)
        {
            AccountService = accountService;
           
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Navigation reads DataModel.CurrentUser and DoLogout reads DataModel.Token, so both must
        /// run before ClearLocalData empties DataModel.
        /// </summary>
        protected override void OnOkClickHandler()
        {
            base.OnOkClickHandler();
            NavigationService.Navigate<LoginViewModel, Shared.Enums.Country>(DataModel.CurrentUser.Country);
            Mvx.IoCProvider.Resolve<ILogHelper>().SendLogs();
            DoLogout();
            ClearLocalData();
            Messenger.Publish(new LogoutMessage(this));
        }

        private void DoLogout()
        {
            AccountService.Logout(DataModel.Token);
            AccountService.UnregisterDevice();
        }

        /// <summary>
        /// Besides clearing account data and DataModel, this resets static filter values on three
        /// filter view models so that the next session starts without the previous filters.
        /// </summary>
        protected void ClearLocalData()
        {
            AppDataLoader.ClearAccountData();
            DataModel.ClearAllData();
            QuestionFilterViewModel._curentFilterContentValue = null;
            ProductFilterViewModel._currentProductName = null;
            TutorialFilterViewModel._currentProductName = null;
        }

        public override void Prepare(string parameter)
        {
            PopupMessage = parameter;
        }
    }
}
