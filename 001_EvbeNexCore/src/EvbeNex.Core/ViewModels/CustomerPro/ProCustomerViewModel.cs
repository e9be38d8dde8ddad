/*
 * Builds the Pro customer dashboard as one list of item view models. LoadData asks the pro
 * customer service which categories the user may see, adds the cards, notification headers and
 * rows those flags allow, then adds the first page of order updates, and replaces the whole
 * collection at once. Scrolling to the bottom appends further pages of order updates to the same
 * collection. _isLoading keeps a full load and a page fetch from running together, and
 * CreateOrderUpdateItems maintains the paging state (_orderUpdatesIndex, _hasMoreOrderUpdates)
 * that both rely on. The constructor also sets the shell's title and icons through
 * MasterViewModel.Instance and starts the first load in the background.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.CustomerPro.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.CustomerPro
{
    /// <summary>
    /// Dashboard of a Pro customer (Customer tab): account receivable, sales volume and discount cards,
    /// notification categories and the order-update notifications
    /// </summary>
    public class ProCustomerViewModel : DetailViewModel
    {
        #region variables

        private readonly IProCustomerService _proCustomerService;
        private readonly IAccountReceivableService _accountReceivableService;
        private readonly INotificationService _notificationService;
        private ObservableCollection<BaseProCustomerItemViewModel> _proCustomerItemViewModels;
        private bool _isRefreshing;
        private bool _isLoading;
        /// <summary>
        /// Offset of the next page of order updates, set by CreateOrderUpdateItems after each page.
        /// </summary>
        private int _orderUpdatesIndex;
        /// <summary>
        /// False once a page came back shorter than the page size, which stops
        /// OnScrollToBottomCommand from asking again.
        /// </summary>
        private bool _hasMoreOrderUpdates;
        private ICommand _refreshCommand;
        private ICommand _scrollToBottomCommand;

        #endregion

        #region properties

        public string CustomerTabTitle => Strings["CustomerTabTitle"];

        /// <summary>
        /// Cards, headers and rows of the dashboard
        /// </summary>
        public ObservableCollection<BaseProCustomerItemViewModel> ProCustomerItemViewModels
        {
            get => _proCustomerItemViewModels;
            set => SetProperty(ref _proCustomerItemViewModels, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxCommand(OnRefreshCommand));

        /// <summary>
        /// Loads the next order-update notifications
        /// </summary>
        public ICommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand));

        public override bool HaveBackButton => false;

        #endregion

        #region constructor

        public ProCustomerViewModel(IProCustomerService proCustomerService,
            IAccountReceivableService accountReceivableService, INotificationService notificationService)
        {
            _proCustomerService = proCustomerService;
            _accountReceivableService = accountReceivableService;
            _notificationService = notificationService;
            ProCustomerItemViewModels = new ObservableCollection<BaseProCustomerItemViewModel>();

            // MasterViewModel.Instance must already be set when this view model is constructed,
            // since it is dereferenced without a check.
            MasterViewModel.Instance.UpdateTitle("CustomerTabTitle");
            MasterViewModel.Instance.IsBottomMenuShown = true;
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;

            // The load runs on the thread pool, so the constructor returns with an empty
            // collection that is replaced when the data arrives.
            Task.Run(LoadData);
        }

        #endregion

        #region methods

        public override void OnActive()
        {
            base.OnActive();
            // The title and hamburger icon are reset only when no detail screen is open above the
            // tab; otherwise the screen on top keeps its own title and icon.
            if (!MasterViewModel.Instance.BackObjectList.Any())
            {
                MasterViewModel.Instance.UpdateTitle("CustomerTabTitle");
                MasterViewModel.Instance.LeftIconType = MenuIcon.Hamburger;
            }
            // The unread-answer icon shows only at the tab's root, the same condition as above.
            MasterViewModel.Instance.IsUnreadAnswerIconShown = !MasterViewModel.Instance.BackObjectList.Any();
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
            MasterViewModel.Instance.GetUnreadPromotion();
        }

        private async void OnRefreshCommand()
        {
            // IsRefreshing is cleared after LoadData returns, including when LoadData returned at
            // once because another load was running.
            IsRefreshing = true;
            await LoadData();
            IsRefreshing = false;
        }

        private async Task LoadData()
        {
            // A refresh that starts while a load or page fetch is running returns at once and
            // leaves the running one to supply the data.
            if (_isLoading) return;
            _isLoading = true;

            var response = await _proCustomerService.GetAvailableNotificationCategories();
            // A null response or null Data becomes a new DTO with its default values, so cards
            // that need a permission flag are added only when the flag is set.
            var categories = response?.Data ?? new ProCustomerNotificationCategoriesDto();

            var items = new List<BaseProCustomerItemViewModel>();
            if (categories.CanViewAccountReveivableValue)
            {
                items.Add(new CurrentAccountReceivableItemViewModel(_accountReceivableService, categories));
            }

            // The sales volume card needs both the permission flag and a non-null total, since it
            // is built from SalesVolumeTotal alone.
            if (categories.CanViewCustomerSaleVolume && categories.SalesVolumeTotal != null)
            {
                items.Add(new SalesVolumeItemViewModel(categories.SalesVolumeTotal));
            }

            if (categories.CanViewCustomerCodeDiscount)
            {
                items.Add(new CustomerCodeDiscountItemViewModel(_proCustomerService, categories));
            }

            // The notification header and the business-info row are added whatever the flags say;
            // the e-invoice and transaction rows depend on their flags.
            items.Add(new NotificationHeaderItemViewModel(Strings["NotificationText"]));
            items.Add(new NotificationListItemViewModel(NotificationListItemType.BusinessInfo, categories));
            if (categories.CanViewEInvoiceNotify)
            {
                items.Add(new NotificationListItemViewModel(NotificationListItemType.EInvoice, categories));
            }

            if (categories.CanViewAccRecTransNotify)
            {
                items.Add(new NotificationListItemViewModel(NotificationListItemType.AccountReceivableTransaction, categories));
            }

            // The first page always starts at offset 0, so a refresh restarts paging.
            var orderUpdates = await _notificationService.GetOrderUpdatesNotificationByRange(0, ConstVariables.NumberOfOrderUpdatesItemPerLoad);
            // The unread order count falls back to 0 when the service returns null.
            DataModel.UnreadOrderNotificationAmount = orderUpdates?.NumberOfUnreadOrderUpdates ?? 0;
            items.Add(new NotificationHeaderItemViewModel(_notificationService, Strings["OrderUpdates"]));
            items.AddRange(CreateOrderUpdateItems(orderUpdates));

            // Replacing the collection rather than clearing it drops any pages added by scrolling,
            // and CreateOrderUpdateItems has already reset the offset to the size of the first
            // page.
            ProCustomerItemViewModels = new ObservableCollection<BaseProCustomerItemViewModel>(items);
            _isLoading = false;
        }

        private async void OnScrollToBottomCommand()
        {
            // Returns when a load is running or the last page was short, so repeated scroll events
            // do not request overlapping pages.
            if (_isLoading || !_hasMoreOrderUpdates) return;
            _isLoading = true;

            var orderUpdates = await _notificationService.GetOrderUpdatesNotificationByRange(_orderUpdatesIndex, ConstVariables.NumberOfOrderUpdatesItemPerLoad);
            // Passing the current offset lets CreateOrderUpdateItems move it on: with a page size
            // of 10, a first page of 10 gives offset 10 and more pages; a second page of 4 gives
            // offset 14 and stops paging.
            foreach (var item in CreateOrderUpdateItems(orderUpdates, _orderUpdatesIndex))
            {
                ProCustomerItemViewModels.Add(item);
            }

            _isLoading = false;
        }

        /// <summary>
        /// Rows of a page of order updates; remembers where the next page starts
        /// </summary>
        private List<BaseProCustomerItemViewModel> CreateOrderUpdateItems(OrderUpdateNotification orderUpdates, int from = 0)
        {
            // A null response or null list becomes an empty page, which for a positive page size
            // also ends paging.
            var updates = orderUpdates?.OrderUpdates?.ToList() ?? new List<OrderUpdateNotificationItem>();
            // The offset counts the rows actually received, not the page size, so a short page
            // still leaves an exact offset.
            _orderUpdatesIndex = from + updates.Count;
            // A page of exactly the page size counts as possibly having more, so the next scroll
            // may fetch an empty page before paging stops.
            _hasMoreOrderUpdates = updates.Count >= ConstVariables.NumberOfOrderUpdatesItemPerLoad;

            return updates
                .Select(update => (BaseProCustomerItemViewModel)new OrderUpdatesNotificationItemViewModel(_notificationService, update))
                .ToList();
        }

        #endregion
    }
}
