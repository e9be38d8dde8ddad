/*
 * Builds a three-column item table for sales staff: product code, quantity and weight, with no
 * price column. After the base hook sets payment visibility, the trade discount is shown whenever
 * a discount exists, including zero. The picking note is a two-day range.
 */
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Orders.SalesOrders.SalesStaff
{
    public class VietSalesOrderForSalesStaffViewModel : BaseSalesOrderForSalesStaffViewModel
    {
        public VietSalesOrderForSalesStaffViewModel(IOrderService orderService) : base(orderService) { }

        protected override void InitCountryBasedProperties(SalesOrderDto salesOrder)
        {
            base.InitCountryBasedProperties(salesOrder);

            IsTradeDiscountShown = salesOrder.Discount.HasValue && salesOrder.Discount.Value >= 0; // condition must be in Vie

            // The widths 0.4, 0.3 and 0.3 sum to 1.0, matching the three titles and alignments.
            OrderItemLineColumnWidthPercents = new float[] { 0.4f, 0.3f, 0.3f };
            ItemLineTableTitles = new string[] { Strings["ProductCode"], Strings["ProductQuantityShort"], WeightTitle };

            OrderItemLineItemViewModels = salesOrder.SalesOrderDetails.Select(k => {
                string[] columnValues = new string[] {
                                k.ProductCode,
                                k.OrderType != OrderType.Quantity ? string.Empty : k.Quantity?.ToString(),
                                WeightUnitHelper.GetWeightValueByWeightUnit(k.TotalWeight.GetValueOrDefault(), DataModel.CurrentUser.WeightUnit)
                            };
                return new OrderItemLineForTableViewModel(
                            columnValues,
                            new TextAlignment[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Center},
                            OrderItemLineColumnWidthPercents);
            }
            ).ToList();
        }

        public override string GetPickingNote(DateTime? deliveryDate)
        {
            // The range runs from the delivery date to the next day, so 31 December gives "31/12"
            // and "01/01".
            return string.Format(Strings["PickupDateFromTo"], deliveryDate?.ToString("dd/MM"), deliveryDate?.AddDays(1d).ToString("dd/MM"));
        }
    }
}
