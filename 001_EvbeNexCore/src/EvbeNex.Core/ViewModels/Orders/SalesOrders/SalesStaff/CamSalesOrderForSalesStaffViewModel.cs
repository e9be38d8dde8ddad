/*
 * Builds a four-column item table for sales staff: product code, quantity, weight and unit price.
 * After the base hook sets payment visibility, the trade discount is shown only when the discount
 * is strictly positive. The picking note shows a single day and month.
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
    public class CamSalesOrderForSalesStaffViewModel : BaseSalesOrderForSalesStaffViewModel
    {
        public CamSalesOrderForSalesStaffViewModel(IOrderService orderService) : base(orderService) { }

        protected override void InitCountryBasedProperties(SalesOrderDto salesOrder)
        {
            base.InitCountryBasedProperties(salesOrder);

            IsTradeDiscountShown = salesOrder.Discount.HasValue && salesOrder.Discount.Value > 0; // condition must be in Cam

            // The widths sum to 1.0, and their order matches the titles and the alignments below.
            OrderItemLineColumnWidthPercents = new float[] { 0.35f, 0.15f, 0.25f, 0.25f };
            ItemLineTableTitles = new string[] { Strings["ProductCode"], Strings["ProductQuantityShort"], WeightTitle, Strings["ProductUnitPrice"] };

            OrderItemLineItemViewModels = salesOrder.SalesOrderDetails.Select(k => {
                string[] columnValues = new string[] {
                                k.ProductCode,
                                k.OrderType != OrderType.Quantity ? string.Empty : k.Quantity?.ToString(),
                                WeightUnitHelper.GetWeightValueByWeightUnit(k.TotalWeight.GetValueOrDefault(), DataModel.CurrentUser.WeightUnit),
                                CurrencyHelper.GetPriceStringForUnitPrice(k.UnitPrice, DataModel.CurrentUser.Country)
                            };
                return new OrderItemLineForTableViewModel(
                            columnValues,
                            new TextAlignment[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Center, TextAlignment.Right },
                            OrderItemLineColumnWidthPercents);
            }
            ).ToList();
        }

        public override string GetPickingNote(DateTime? deliveryDate)
        {
            // A delivery date of 5 March gives "05/03"; a null date passes null, which formats as
            // empty.
            return string.Format(Strings["PickupDateOn"], deliveryDate?.ToString("dd/MM"));
        }

    }
}
