/*
 * Loads the history entries for an order id and exposes them as item view models for display.
 * Prepare starts the load without waiting for it, so OrderHistoryItemViewModels stays unset until
 * the service call completes. A busy indicator is shown while the call runs. When nothing comes
 * back, the popup shows a notice and then cancels itself through ExecutionHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupOrderHistoryViewModel : PopupViewModel<Guid>
    {
        private List<OrderHistoryItemViewModel> _orderHistoryItemViewModels;
        private readonly IOrderService _orderService;
        public string Title => Strings["HistoryOfOrder"].ToUpper();

        public List<OrderHistoryItemViewModel> OrderHistoryItemViewModels
        {
            get => _orderHistoryItemViewModels;
            set => SetProperty(ref _orderHistoryItemViewModels, value);
        }

        public PopupOrderHistoryViewModel(IOrderService orderService)
        {
            _orderService = orderService;
        }

        protected override void UnRegisterEvent()
        {
        }

        public override void Prepare(Guid orderId)
        {
            GetOrderHistories(orderId);
        }

        private async void GetOrderHistories(Guid orderId)
        {
            ChildMasterViewModel.ShowIndicator();
            var orderHistoryDtos = await _orderService.GetOrderHistories(orderId);
            ChildMasterViewModel.HideIndicator();

            // A null result and an empty result both count as no history. The cancel then runs
            // through ExecuteWithOffset with an offset of 3000 rather than immediately.
            if (orderHistoryDtos == null || !orderHistoryDtos.Any())
            {
                ChildMasterViewModel.ShowMessage(Strings["NoOrderHistoryAvailable"]);
                ExecutionHelper.ExecuteWithOffset(OnCancelClickHandler, 3000);
            }
            else
            {
                OrderHistoryItemViewModels = orderHistoryDtos.Select(k => new OrderHistoryItemViewModel(k)).ToList();
            }
        }
    }
}
