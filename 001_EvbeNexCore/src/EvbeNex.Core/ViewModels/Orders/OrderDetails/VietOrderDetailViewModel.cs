/*
 * Builds the order-detail item table for this market variant, with four columns: product code,
 * quantity, weight and requested delivery date, and no price column. OnActive runs the base
 * activation and then sets the widths and localized headers. InitOrderItemLines maps each order
 * detail to a row aligned with those headers by index.
 */
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Shared.Helpers;

namespace EvbeNex.Core.ViewModels.Orders.OrderDetails
{
    public class VietOrderDetailViewModel : BaseOrderDetailViewModel
    {
        public VietOrderDetailViewModel(IOrderService orderService) : base(orderService)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // The widths add up to 1.0. They pair by index with the four titles and the four cells
            // in each row.
            OrderItemLineColumnWidthPercents = new[] { 0.35f, 0.15f, 0.25f, 0.25f };
            ItemLineTableTitles = new[]
            {
                Strings["ProductCode"],
                Strings["ProductQuantityShort"],
                WeightTitle,
                Strings["RequestedDeliveryDateShortForm"],
            };
        }

        protected override void InitOrderItemLines(IEnumerable<OrderDetailDto> orderDetails)
        {
            // The quantity cell is blank for orders whose type is not Quantity. The weight cell is
            // always filled, converted to the user's unit, with a missing weight shown as the
            // value for 0. A delivery date of 5 March renders as "05/03".
            OrderItemLineItemViewModels = orderDetails.Select(k => new OrderItemLineForTableViewModel(
                new[]
                {
                    k.ProductCode,
                    k.OrderType != OrderType.Quantity ? string.Empty : k.Quantity?.ToString(),
                    WeightUnitHelper.GetWeightValueByWeightUnit(k.TotalWeight.GetValueOrDefault(), DataModel.CurrentUser.WeightUnit),
                    k.RequestedDeliveryDate.HasValue ? k.RequestedDeliveryDate.Value.ToString("dd/MM") : string.Empty
                }, new[]
                {
                    Core.Enums.TextAlignment.Left,
                    Core.Enums.TextAlignment.Center,
                    Core.Enums.TextAlignment.Center,
                    Core.Enums.TextAlignment.Center,
                },
                OrderItemLineColumnWidthPercents)
            )
            .ToList();
        }

        /// <summary>
        /// Uses the general pricing note key, not the one the other variant uses.
        /// </summary>
        protected override string GetEstimatedAmountNote()
        {
            return Strings["CustomerBasedPricingNote"];
        }
    }
}
