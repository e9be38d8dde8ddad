/*
 * Builds the order-detail item table for this market variant, with four columns: product code,
 * quantity or weight, requested delivery date and unit price. OnActive runs the base activation
 * and then sets the column widths and localized headers. InitOrderItemLines maps each order detail
 * to a row whose cells, alignments and widths match those headers by index.
 */
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Orders.OrderDetails
{
    public class CamOrderDetailViewModel : BaseOrderDetailViewModel
    {
        public CamOrderDetailViewModel(IOrderService orderService) : base(orderService)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // The widths add up to 1.0 (0.35 + 0.15 + 0.25 + 0.25). Changing the column count
            // means changing the widths, the titles, and each row's cells and alignments together.
            OrderItemLineColumnWidthPercents = new[] { 0.35f, 0.15f, 0.25f, 0.25f };
            ItemLineTableTitles = new[]
            {
                Strings["ProductCode"],
                Strings["ProductQuantityShort"],
                Strings["RequestedDeliveryDateShortForm"],
                Strings["ProductUnitPrice"],
            };
        }

        protected override void InitOrderItemLines(IEnumerable<OrderDetailDto> orderDetails)
        {
            // For orders whose type is not Quantity, the second cell shows the total weight in the
            // user's weight unit, with a missing weight counted as 0. Otherwise it shows the
            // quantity, which is null when absent. A delivery date of 5 March renders as "05/03".
            // Every row shares the current width array.
            OrderItemLineItemViewModels = orderDetails.Select(k => new OrderItemLineForTableViewModel(
                new[]
                {
                    k.ProductCode,
                    k.OrderType != OrderType.Quantity ? WeightUnitHelper.GetWeightValueByWeightUnit(k.TotalWeight.GetValueOrDefault(), DataModel.CurrentUser.WeightUnit) : k.Quantity?.ToString(),
                    k.RequestedDeliveryDate.HasValue ? k.RequestedDeliveryDate.Value.ToString("dd/MM") : string.Empty,
                    CurrencyHelper.GetPriceStringForUnitPrice(k.UnitPrice, DataModel.CurrentUser.Country)
                }, new[]
                {
                    Core.Enums.TextAlignment.Left,
                    Core.Enums.TextAlignment.Center,
                    Core.Enums.TextAlignment.Center,
                    Core.Enums.TextAlignment.Right
                },
                OrderItemLineColumnWidthPercents)
            )
            .ToList();
        }

        /// <summary>
        /// Returns this variant's customer-based pricing note key.
        /// </summary>
        protected override string GetEstimatedAmountNote()
        {
            return Strings["CustomerBasedPricingNoteForCam"];
        }
    }
}
