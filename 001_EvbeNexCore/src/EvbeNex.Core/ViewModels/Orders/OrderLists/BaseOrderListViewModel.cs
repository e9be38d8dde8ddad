/*
 * Shows a paged, filterable list of orders, and each subclass decides how an order becomes a list
 * item. Prepare, a filter change, a pull refresh and an UpdateOrderListMessage each load from page
 * 0, and GetData then replaces the whole list. Scrolling to the bottom instead fetches the next
 * page and appends it. The shared _page counter and _filter feed every request. The messenger
 * subscription made in the constructor is dropped once a back message names this view model.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public abstract class BaseOrderListViewModel : ChildDetailViewModel
    {
        private static IOrderService OrderService => Mvx.IoCProvider.Resolve<IOrderService>();
        private List<BaseOrderListItemViewModel> _orderItemViewModels;
        public List<BaseOrderListItemViewModel> OrderItemViewModels
        {
            get => _orderItemViewModels;
            set
            {
                // Setting the list also sets the empty-state flag, so a null or empty list shows
                // the no-data view.
                SetProperty(ref _orderItemViewModels, value);
                IsNoDataShow = value == null || !value.Any();
            }
        }

        private readonly MvxSubscriptionToken _updateOrdersMessageToken;
        private int _page;
        private string _orderList;
        public string OrderList
        {
            get => _orderList;
            set => SetProperty(ref _orderList, value);
        }

        private int _filterAmount;
        public int FilterAmount
        {
            get => _filterAmount;
            set => SetProperty(ref _filterAmount, value);
        }

        public BaseOrderListViewModel()
        {
            _updateOrdersMessageToken = Messenger.Subscribe<UpdateOrderListMessage>(UpdateOrderList);
            FilterAmount = 0;
        }

        protected internal override void OnBackMessage(BackMessage message)
        {
            base.OnBackMessage(message);

            // Only a back message naming this instance ends the order-list subscription; back
            // messages for other view models leave it in place.
            if (message?.ViewModel == this && _updateOrdersMessageToken != null)
            {
                Messenger.Unsubscribe<UpdateOrderListMessage>(_updateOrdersMessageToken);
            }
        }

        public override void OnActive()
        {
            base.OnActive();
            OrderList = Strings["OrderList"].ToUpper();

            MasterViewModel.Instance.Title = Strings["MyOrder"];
            MasterViewModel.Instance.LeftIconType = MenuIcon.Back;
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsCartIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        protected override void UnRegisterEvent()
        {
        }

        private async void OnOpenFilterPopup()
        {
            // The current filter is passed in and the edited one returned; a null result leaves
            // both the filter and the list unchanged.
            OrderFilter filter = await NavigationService.Navigate<OrderFilterViewModel, OrderFilter, OrderFilter>(_filter);
            if (filter == null) return;
            _filter = filter;

            FilterAmount = _filter.FilterCount;
            // The heading switches to the filtering title whenever any filter is set, for example
            // FilterCount 2, and back to the plain title at 0.
            OrderList = (FilterAmount == 0) ? Strings["OrderList"].ToUpper() : Strings["Filtering"].ToUpper();

            GetInitialData();
        }

        #region Get data

        private OrderFilter _filter = new OrderFilter();

        private async Task GetData()
        {
            // Fetches only page _page with the current status and creator filters; the result
            // replaces the list rather than appending to it.
            MyOrdersDto orderDto = await OrderService.GetOrdersByRange(_page, _filter.Status, _filter.CreatorId);
            OrderItemViewModels = CreateOrderListItemViewModels(orderDto)?.ToList() ?? new List<BaseOrderListItemViewModel>();
            // Creators from the response are stored on the filter, which is passed to the filter
            // screen the next time it opens.
            _filter.AvailableCreators = orderDto?.AllUsers ?? new List<OrderCreatorDto>();
        }

        public override void Prepare()
        {
            GetInitialData();
        }

        #endregion

        #region Load more infor & Get new data

        /// <summary>
        /// Allows one scroll load at a time, so bottom reaches that overlap run one after another
        /// and each fetches the next page in turn.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        private async void OnScrollToBottomCommand()
        {
            await _lock.WaitAsync();

            try
            {
                IsRefreshing = true;
                // The page advances before the fetch: after page 0 the first scroll requests page
                // 1, and an empty reply adds nothing.
                ++_page;
                var orderDto = await OrderService.GetOrdersByRange(_page, _filter.Status, _filter.CreatorId);
                if (orderDto?.Orders != null && orderDto.Orders.Any())
                {
                    OrderItemViewModels = OrderItemViewModels.Concat(CreateOrderListItemViewModels(orderDto).ToList()).ToList();
                }
                IsRefreshing = false;
            }
            finally
            {
                _lock.Release();
            }
        }

        private void OnRefreshCommand()
        {
            // The reload runs as a task, so the handler returns at once, and the list restarts
            // from page 0.
            Task.Run(async () =>
            {
                IsRefreshing = true;
                _page = 0;
                await GetData();
                IsRefreshing = false;
            });
        }

        private async void GetInitialData()
        {
            _page = 0;
            // The busy indicator covers only the initial and filtered loads; refresh uses
            // IsRefreshing and update messages show neither.
            ChildMasterViewModel.ShowIndicator();
            await GetData();
            ChildMasterViewModel.HideIndicator();
        }

        private async void UpdateOrderList(UpdateOrderListMessage obj)
        {
            // Any order update reloads from the first page, dropping pages appended by scrolling.
            _page = 0;
            await GetData();
        }

        #endregion

        #region Characteristics
        private bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        private bool _isNoDataShow;
        public bool IsNoDataShow
        {
            get => _isNoDataShow;
            set => SetProperty(ref _isNoDataShow, value);
        }
        #endregion

        #region Commands handle
        private ICommand _refreshCommand;
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommand));

        private ICommand _scrollToBottomCommand;
        public ICommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand));

        private ICommand _filterCommand;
        public ICommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxLockedButtonCommand(OnOpenFilterPopup));
        #endregion

        #region Getting data - just need basic info
        /// <summary>
        /// Subclasses map the response to item view models; they may return null, which GetData
        /// turns into an empty list.
        /// </summary>
        public abstract IEnumerable<BaseOrderListItemViewModel> CreateOrderListItemViewModels(MyOrdersDto orderDto);
        #endregion
    }
}
