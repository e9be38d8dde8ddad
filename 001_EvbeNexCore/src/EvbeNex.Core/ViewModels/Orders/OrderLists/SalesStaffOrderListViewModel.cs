/*
 * Shows a paged list of sales-staff orders filtered by a SalesStaffOrdersFilter. Prepare creates a
 * default filter if none exists and loads page 0 while the master indicator is shown.
 * Pull-to-refresh and filter changes also reload from page 0 and replace the list. Scrolling to
 * the bottom advances Filter.Page and appends the next page, one call at a time through a
 * semaphore. The list setter keeps IsNoDataShow in step, and the Filter setter re-announces the
 * header values derived from it.
 */
using EvbeNex.Core.Enums;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public class SalesStaffOrderListViewModel : ChildDetailViewModel
    {
        #region Properties
        private bool _isNoDataShow;
        public bool IsNoDataShow
        {
            get => _isNoDataShow;
            set => SetProperty(ref _isNoDataShow, value);
        }

        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            // Raises a change notice on every set, even when the value is unchanged, unlike
            // SetProperty.
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        private SalesStaffOrdersFilter _filter;

        public SalesStaffOrdersFilter Filter
        {
            get => _filter;
            set
            {
                // TimeRange and FilterAmount are computed from Filter, so they are re-announced
                // whenever Filter is replaced.
                SetProperty(ref _filter, value);
                RaisePropertyChanged(() => TimeRange);
                RaisePropertyChanged(() => FilterAmount);
            }
        }

        /// <summary>
        /// Both dates are formatted as day/month, inserted into the localised FromToDate text and
        /// upper-cased.
        /// </summary>
        public string TimeRange => string.Format(Strings["FromToDate"], Filter.FromDate.ToString("dd/MM"), Filter.ToDate.ToString("dd/MM")).ToUpper();
        public int FilterAmount => Filter.FilterAmount;

        private List<SalesStaffOrderItemViewModel> _salesStaffOrderItemViewModels;
        public List<SalesStaffOrderItemViewModel> SalesStaffOrderItemViewModels
        {
            get => _salesStaffOrderItemViewModels;
            // The code here always assigns a new list, and that assignment refreshes both the view
            // and the empty-state flag. A null or empty list shows the no-data state.
            set
            {
                SetProperty(ref _salesStaffOrderItemViewModels, value);
                IsNoDataShow = value == null || !value.Any();
            }
        }
        #endregion

        #region Services
        private IOrderService _orderService;
        #endregion

        #region Commands handle
        private ICommand _refreshCommand;
        /// <summary>
        /// Each command is created once on first access and cached.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommand));

        private ICommand _scrollToBottomCommand;
        public ICommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand));

        private ICommand _filterCommand;
        public ICommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxLockedButtonCommand(OnOpenFilterPopup));
        #endregion

        #region Constructor & NavigationService / deal with back button
        public SalesStaffOrderListViewModel(IOrderService orderService)
        {
            _orderService = orderService;
        }

        /// <summary>
        /// Sets up the shared master header each time the screen becomes active: the title, a back
        /// icon, and all action icons hidden.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            ChildMasterViewModel.Title = Strings["ManageOrders"];
            ChildMasterViewModel.LeftIconType = MenuIcon.Back;
            ChildMasterViewModel.IsUnreadAnswerIconShown = false;
            ChildMasterViewModel.IsCartIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
            ChildMasterViewModel.IsAddCustomerIconShown = false;
        }
        #endregion

        #region Get data
        public override void Prepare()
        {
            GetInitialData();
        }

        /// <summary>
        /// This is async void, so callers do not wait for the load. A new filter is created only
        /// when none exists, so a filter chosen earlier is kept.
        /// </summary>
        private async void GetInitialData()
        {
            if (Filter == null)
            {
                Filter = new SalesStaffOrdersFilter();
            }

            ChildMasterViewModel.ShowIndicator();
            await GetData();
            ChildMasterViewModel.HideIndicator();
        }

        private async void OnRefreshCommand()
        {
            IsRefreshing = true;
            await GetData();
            IsRefreshing = false;
        }

        private async void OnOpenFilterPopup()
        {
            var filter = await NavigationService.Navigate<SalesStaffOrderFilterViewModel, SalesStaffOrdersFilter, SalesStaffOrdersFilter>(Filter, (MvvmCross.ViewModels.IMvxBundle) null);
            // A null result means the popup returned no filter, so the current filter and list are
            // left as they are.
            if (filter == null) return;
            Filter = filter;
            // Reloads after Filter is replaced. GetInitialData keeps the new filter because it is
            // not null.
            GetInitialData();
        }

        private async Task GetData()
        {
            // Resetting the page makes later scroll loads count on from the first page of the new
            // results.
            Filter.Page = 0;
            List<SalesStaffOrderDto> orderDtos = await _orderService.GetSalesStaffOrders(Filter);
            SalesStaffOrderItemViewModels = orderDtos.Select(s => new SalesStaffOrderItemViewModel(s)).ToList();
        }
        #endregion

        #region Load more info
        /// <summary>
        /// Holds one permit, so overlapping scroll-to-bottom calls run one at a time and each one
        /// reads the page number the previous call left.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        private async void OnScrollToBottomCommand()
        {
            await _lock.WaitAsync();

            try
            {
                IsRefreshing = true;
                // The page is incremented before the request, so the first load-more after a
                // reload asks for page 1.
                Filter.Page++;
                var orderDtos = await _orderService.GetSalesStaffOrders(Filter);

                // An empty page leaves the list unchanged, while Page keeps its advanced value.
                if (orderDtos.Any())
                {
                    // Builds a new list of the old rows plus the new ones, so the setter fires and
                    // the view updates.
                    SalesStaffOrderItemViewModels = SalesStaffOrderItemViewModels.Concat(orderDtos.Select(s => new SalesStaffOrderItemViewModel(s)).ToList()).ToList();
                }

                IsRefreshing = false;
            }
            finally
            {
                // Released in finally, so a failed request does not block later scroll loads.
                _lock.Release();
            }
        }
        #endregion

        /// <summary>
        /// No events are registered in this class, so there is nothing to remove.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
    }
}
