/*
 * Backs a screen for customers who are not yet pro. It sets the shared master view's title and
 * icons when constructed and each time it becomes active. It lets the user open a new question
 * unless the current user fails the login checks. On refresh it asks the account service for the
 * pro-request status and moves to the pro customer view once that status is approved.
 */
#region

using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Resources;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Enums;
using MvvmCross.Commands;
using System.Threading.Tasks;
using MvvmCross;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Services;
#endregion

namespace EvbeNex.Core.ViewModels.CustomerPro
{
    public class CustomerProRequestViewModel : DetailViewModel
    {
        /// <summary>
        /// Created lazily by RefreshCommand, so one command instance is reused across bindings.
        /// </summary>
        private ICommand _refreshCommand;
        private readonly IAccountService _accountService;
        /// <summary>
        /// Bound through IsRefreshing; SetProperty handles change notification for the view.
        /// </summary>
        private bool _isRefreshing;

        public ICommand RefreshCommand => _refreshCommand ??= new MvxCommand(OnRefreshCommand);

        public CustomerProRequestViewModel(IAccountService accountService)
        {
            _accountService = accountService;
            MasterViewModel.Instance.UpdateTitle("CustomerTabTitle");
            MasterViewModel.Instance.IsUnreadAnswerIconShown = true;
            MasterViewModel.Instance.IsBottomMenuShown = true;
            MasterViewModel.Instance.IsUnreadAnswerIconShown = true;
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;

        }
        public string CustomerTabTitle => Strings["CustomerTabTitle"];
        public string AldaZaCustomerText => Strings["AldaZaCustomerText"];
        public string DescriptionAldaZaCustomerText => Strings["DescriptionAldaZaCustomerText"];
        public string DescriptionAldaZaCustomerText2 => Strings["DescriptionAldaZaCustomerText2"];
        public string ContactEvbeNex => Strings["ContactEvbeNex"];
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }
        /// <summary>
        /// A new command object is built each time this property is read.
        /// </summary>
        public MvxCommand ContactEvbeNexCommand => new MvxLockedButtonCommand(OnSendQuestionEvbeNexCommand);
        public override void OnActive()
        {
            base.OnActive();
            // The unread-answer icon shows only when the back stack is empty.
            MasterViewModel.Instance.IsUnreadAnswerIconShown = MasterViewModel.Instance.BackObjectList.Any() == false;
            // With zero or one entry on the back stack, this screen is treated as the root tab and
            // gets the tab title and the hamburger menu icon.
            if (MasterViewModel.Instance.BackObjectList.Any() == false || 
                MasterViewModel.Instance.BackObjectList.Count == 1 
                || (MasterViewModel.Instance.BackObjectList.Count == 2
                    && MasterViewModel.Instance.BackObjectList.Where(x=> x.GetType().GetInterfaces().Contains(typeof(CustomerProRequestViewModel)))?.Count()==2))
            {
                MasterViewModel.Instance.UpdateTitle("CustomerTabTitle");
                MasterViewModel.Instance.IsUnreadAnswerIconShown = true;
                MasterViewModel.Instance.LeftIconType = MenuIcon.Hamburger;
            }
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;

        }
        private void OnSendQuestionEvbeNexCommand()
        {
            // If the user matches either fixed value, a login-required message is shown and
            // nothing else happens; a null user fails both checks and goes on to navigation.
            if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
            {
                MasterViewModel.Instance.ShowMessage(Strings["LoginRequired"]);
                return;
            }

            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            // Recorded before navigating so the question view can tell which screen opened it.
            DataModel.JumpFromToQuestionView = JumpFromToQuestionView.CustomerProRequestView;
            NavigationService.Navigate<QuestionNewViewModel>();
        }

        public override bool HaveBackButton => false;

        private async Task GetUserAppProStatus()
        {
            // The service is called only while the request is pending; any other status makes
            // refresh finish at once.
            if(DataModel.CurrentUser?.ProRequestStatus == ProRequestStatus.Pending) {
                var status = await _accountService.GetUserAppProStatus();
                OnCurrentProStatusUpdated(status);
            }
        }
        private void OnCurrentProStatusUpdated(ProRequestStatus status)
        {
            // Statuses other than Approved are ignored, leaving the stored user unchanged.
            if (status == ProRequestStatus.Approved)
            {
                DataModel.CurrentUser.ProRequestStatus = status;
                // Stores the updated user before switching to the pro customer view.
                AppDataLoader.UpdateCurrentUser(DataModel.CurrentUser);
                MasterViewModel.Instance.IsProCustomer = true;
                NavigationService.Navigate<ProCustomerViewModel>();
            }
        }
        private async void OnRefreshCommand()
        {

            // The refresh indicator stays on for the whole await, including the service call.
            IsRefreshing = true;
            await GetUserAppProStatus();
            IsRefreshing = false;
        }
    }
}
