/*
 * Wraps one ShortOrderDto as a read-only list row and turns its status, prices, weight and dates
 * into display strings and colours. Every display property is recomputed from the stored DTO on
 * each read. The current user's country and weight unit are taken from DataModel at that moment.
 * The order status drives most choices: which price texts appear, the price colour and the note
 * text. Tapping the row navigates to the order detail view model with the order's Id.
 */
using System;
using System.Drawing;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public abstract class BaseOrderListItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Assigned once in the constructor and read by every property, so a row always reflects
        /// the DTO it was built with.
        /// </summary>
        private readonly ShortOrderDto _orderResponse;

        public BaseOrderListItemViewModel(ShortOrderDto orderResponse)
        {
            _orderResponse = orderResponse;
        }

        protected override void OnItemClick()
        {
            // Only the order Id is passed to the detail screen, not the DTO itself.
            NavigationService.Navigate<BaseOrderDetailViewModel, Guid>(_orderResponse.Id);
        }

        public string ConfirmCode => $"{Strings["Order"]} {_orderResponse.ConfirmCode}";
        /// <summary>
        /// Formats as day/month/year, then three spaces, then 24-hour hour:minute.
        /// </summary>
        public string CreatedTime => _orderResponse.CreatedTime.ToString("dd/MM/yyyy   HH:mm");
        public string SmallPrice => GetSmallPrice(_orderResponse.OrderStatus);
        public string BigPrice => GetBigPrice(_orderResponse.OrderStatus);
        /// <summary>
        /// The weight text's leading separator depends on BigPrice, so changing which states show a
        /// big price also changes this text.
        /// </summary>
        public string TotalWeight => ShowTotalWeight(_orderResponse.TotalWeight);
        public string CustomerCode => _orderResponse.CustomerCode;
        public string CreatorName => $"{Strings["OrderCreatedBy"]} {_orderResponse.Creator.Name}";
        public OrderStatus Status => _orderResponse.OrderStatus;
        public string Note => GetNote(_orderResponse.OrderStatus);
        public string StatusText => EvbeNex.Core.Helpers.OrderHelper.GetOrderStatusText(_orderResponse.OrderStatus);
        public Color StatusColor => EvbeNex.Core.Helpers.OrderHelper.GetOrderStatusColor(_orderResponse.OrderStatus);

        /// <summary>
        /// Before confirmation the price is grey. From Confirmed onward it is blue only when
        /// TotalPrice is above zero. A null TotalPrice compares as false in the lifted comparison,
        /// so it stays grey.
        /// </summary>
        public Color PriceTextColor
        {
            get
            {
                switch (_orderResponse.OrderStatus)
                {
                    case OrderStatus.Pending:
                    case OrderStatus.WaitingForResponse:
                    case OrderStatus.Processing:
                        return ColorHelper.DarkGray;

                    case OrderStatus.Confirmed:
                    case OrderStatus.Cancelled:
                    case OrderStatus.InProcess:
                    case OrderStatus.Completed:
                        return (_orderResponse.TotalPrice > 0) ? ColorHelper.MainBlue : ColorHelper.DarkGray;

                    default:
                        return ColorHelper.DarkGray;
                }
            }
        }

        /// <summary>
        /// Secondary price shown beside the big one. It is the original total, shown only for
        /// confirmed-or-later states and only when a final TotalPrice exists. Example: Completed
        /// with TotalPrice 90 and TotalOriginalPrice 100 gives the formatted 100 here and 90 in
        /// BigPrice.
        /// </summary>
        private string GetSmallPrice(OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Confirmed:
                case OrderStatus.Cancelled:
                case OrderStatus.InProcess:
                case OrderStatus.Completed:
                    return (_orderResponse.TotalPrice.HasValue)
                        ? CurrencyHelper.GetPriceStringWithSuffix(_orderResponse.TotalOriginalPrice, DataModel.CurrentUser.Country)
                        : string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Main price for confirmed-or-later states is the final TotalPrice, falling back to the
        /// original total when no final price is set. Pending-type states show the original total,
        /// and any other status shows nothing.
        /// </summary>
        private string GetBigPrice(OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Confirmed:
                case OrderStatus.Cancelled:
                case OrderStatus.InProcess:
                case OrderStatus.Completed:
                    return (_orderResponse.TotalPrice.HasValue)
                        ? CurrencyHelper.GetPriceStringWithSuffix(_orderResponse.TotalPrice.Value, DataModel.CurrentUser.Country)
                        : CurrencyHelper.GetPriceStringWithSuffix(_orderResponse.TotalOriginalPrice, DataModel.CurrentUser.Country);

                case OrderStatus.Pending:
                case OrderStatus.WaitingForResponse:
                case OrderStatus.Processing:
                    return CurrencyHelper.GetPriceStringWithSuffix(_orderResponse.TotalOriginalPrice, DataModel.CurrentUser.Country);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A null weight is treated as 0 and wrapped in parentheses with the user's unit. When
        /// BigPrice is non-empty, a " - " prefix separates the weight from the price. BigPrice is
        /// empty only for statuses outside the listed ones.
        /// </summary>
        private string ShowTotalWeight(double? totalWeight)
        {
            string value = WeightUnitHelper.GetWeightValueWithSuffixAndUnit(totalWeight.GetValueOrDefault(), DataModel.CurrentUser.WeightUnit, "(", ")");
            return (string.IsNullOrEmpty(BigPrice)) ? value : $" - {value}";
        }

        /// <summary>
        /// Picks a localised note for each status. Confirmed orders show the deposit and customer
        /// code only when the DTO allows viewing the deposit, and a missing deposit amount is
        /// formatted as 0.
        /// </summary>
        private string GetNote(OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Cancelled:
                    return Strings["OrderCancelledNote"];

                case OrderStatus.Confirmed:
                    if (_orderResponse.CanViewConfirmedDepositAmount)
                    {
                        var price = CurrencyHelper.GetPriceStringWithSuffix(_orderResponse.ConfirmedDepositAmount.GetValueOrDefault(), DataModel.CurrentUser.Country);
                        return string.Format(Strings["OrderDepositAmountNote"], price, _orderResponse.CustomerCode);
                    }
                    return Strings["OrderConfirmedNote"];

                case OrderStatus.Pending:
                case OrderStatus.Processing:
                    // The Pending and Processing notes list the requested delivery dates after the
                    // helper removes duplicates and sorts them.
                    return string.Format(Strings["OrderProcessingNoteOn"], DateTimeHelper.GetDistinctAndSortedDateList(_orderResponse.RequestedDeliveryDates));

                case OrderStatus.WaitingForResponse:
                    return Strings["OrderWaitingForResponseNote"];

                case OrderStatus.InProcess:
                    return Strings["OrderInProgressNote"];

                case OrderStatus.Completed:
                    return Strings["OrderCompletedNote"];

                default:
                    return string.Empty;
            }
        }
    }
}
