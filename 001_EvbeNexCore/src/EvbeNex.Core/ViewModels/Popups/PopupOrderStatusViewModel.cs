/*
 * Lets the user choose an order status and hands the choice to SetResult. The list has an All
 * entry first, then every other status except None. Prepare builds the items and subscribes to
 * their Clicked events. A click clears another selected item, OK passes the first selected item's
 * value on, and Cancel passes the status originally given. UnRegisterEvent detaches the handlers
 * attached in InitData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupOrderStatusViewModel : PopupViewModel<OrderStatus, OrderStatus>
    {
        private OrderStatus _currentSelectedStatus;
        private OrderStatus _originalSelectedStatus;
        private List<OrderStatusItemViewModel> _orderStatusItemViewModels;

        public string PopupTitle => Strings["OrderStatusPopupTitle"].ToUpper();

        public List<OrderStatusItemViewModel> OrderStatusItemViewModels
        {
            get => _orderStatusItemViewModels;
            set => SetProperty(ref _orderStatusItemViewModels, value);
        }

        public override void Prepare(OrderStatus orderStatus)
        {
            InitData(orderStatus);
        }

        private void InitData(OrderStatus selectedStatus)
        {
            // The original value is kept for Cancel. If it is None, no item starts selected,
            // because None gets no entry.
            _originalSelectedStatus = _currentSelectedStatus = selectedStatus;
            OrderStatusItemViewModels = new List<OrderStatusItemViewModel>();
            // All is added by hand with the localized All label and skipped in the loop, so it
            // appears exactly once and always at the top.
            var viewModel = new OrderStatusItemViewModel(Strings["All"], OrderStatus.All, OrderStatus.All == selectedStatus);
            viewModel.Clicked += OnOrderStatusItemClicked;
            OrderStatusItemViewModels.Add(viewModel);

            foreach (OrderStatus orderStatus in Enum.GetValues(typeof(OrderStatus)))
            {
                if (orderStatus == OrderStatus.All || orderStatus == OrderStatus.None)
                {
                    continue;
                }

                // Labels for the other statuses come from OrderHelper.GetOrderStatusText instead
                // of the string table.
                var orderStatusViewModel =
                    new OrderStatusItemViewModel(OrderHelper.GetOrderStatusText(orderStatus), orderStatus,
                        orderStatus == selectedStatus);
                orderStatusViewModel.Clicked += OnOrderStatusItemClicked;
                OrderStatusItemViewModels.Add(orderStatusViewModel);
            }
        }

        private void OnOrderStatusItemClicked(object sender, bool e)
        {
            var newSelectedItem = (OrderStatusItemViewModel)sender;

            if (newSelectedItem == null)
            {
                return;
            }

            // Items are compared by Value, not by reference, so the item cleared is the first
            // selected one holding a different status.
            var selectedLocation =
                OrderStatusItemViewModels.FirstOrDefault(i => i.IsSelected && i.Value != newSelectedItem.Value);

            if (selectedLocation == null)
            {
                return;
            }

            selectedLocation.IsSelected = false;
        }

        protected override void OnOkClickHandler()
        {
            var result = OrderStatusItemViewModels?.FirstOrDefault(i => i.IsSelected);
            _currentSelectedStatus = result.Value;
            SetResult(_currentSelectedStatus);

            base.OnOkClickHandler();
        }

        protected override void OnCancelClickHandler()
        {
            // Returns the status given to Prepare regardless of clicks, and closes without the
            // base cancel handler.
            SetResult(_originalSelectedStatus);
            Close();
        }

        protected override void UnRegisterEvent()
        {
            foreach (var itemViewModel in OrderStatusItemViewModels)
            {
                itemViewModel.Clicked -= OnOrderStatusItemClicked;
            }
        }
    }
}
