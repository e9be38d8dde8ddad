/*
 * Country-specific screen for completing an order, built on BaseCompleteOrderViewModel. The
 * constructor fixes four column widths, and OnActive sets four matching headers after the base
 * activation runs. InitOrderItemLines turns each order detail into a table row whose four cells
 * and four alignments line up with those widths. The screen also adds a rule to the base
 * validation: the delivery date cannot be in the past. It also builds a one-line summary of
 * product count, bag count and total weight, and returns its own pricing-note string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.CompleteOrders
{
    public class CamCompleteOrderViewModel : BaseCompleteOrderViewModel
    {
        public CamCompleteOrderViewModel(IFactoryService factoryService, IOrderService orderService, IProductCodeService productCodeService) :
            base(factoryService, orderService, productCodeService)
        {
            // The four fractions add up to 1.0, and each row built in InitOrderItemLines supplies
            // exactly four cells and four alignments to match.
            OrderItemLineColumnWidthPercents = new[] { 0.35f, 0.15f, 0.25f, 0.25f };
        }
        public override void OnActive()
        {
            base.OnActive();
            // The header order must follow the cell order in InitOrderItemLines: code, quantity or
            // weight, date, unit price.
            ItemLineTableTitles = new[] { Strings["ProductCode"], Strings["ProductQuantityShort"], Strings["RequestedDeliveryDateShortForm"], Strings["ProductUnitPrice"] };
        }

        protected override void InitOrderItemLines(IEnumerable<OrderDetailDto> orderDetails)
        {
            OrderItemLineItemViewModels = orderDetails.Select(k => new OrderItemLineForTableViewModel(
                new[]
                {
                    k.ProductCode,
                    k.OrderType != Shared.Enums.OrderType.Quantity ? WeightUnitHelper.GetWeightValueByWeightUnit(k.TotalWeight ?? 0,DataModel.CurrentUser.WeightUnit) : k.Quantity?.ToString(),
                    k.RequestedDeliveryDate.HasValue ? k.RequestedDeliveryDate.Value.ToString("dd/MM") : string.Empty,
                    Shared.Helpers.CurrencyHelper.GetPriceStringForUnitPrice(k.UnitPrice,DataModel.CurrentUser.Country)
                }, new[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Center, TextAlignment.Right }, OrderItemLineColumnWidthPercents)).ToList();

        }

        protected override async Task<bool> ValidateOrderContent()
        {
            var isValid = await base.ValidateOrderContent();
            if(isValid)
            {
                // This check runs only when the base validation passed. Only the dates are
                // compared, so today is accepted, yesterday fails, and an unset DeliveryDate
                // passes.
                if (DeliveryDate.HasValue && DeliveryDate.Value.Date.CompareTo(DateTime.Now.Date) < 0)
                {
                    ChildMasterViewModel.ShowMessage(Strings["InvalidRequestedDeliveryDate"]);
                    isValid = false;
                }
            }
            return isValid;
        }

        protected override void InitOrderInfo(List<OrderDetailDto> orderDetailDtos)
        {
            // On null input, OrderInfo is left unchanged.
            if (orderDetailDtos == null)
            {
                return;
            }

            OrderInfo = GetOrderInfoDetails(orderDetailDtos);
        }

        private string GetOrderInfoDetails(List<OrderDetailDto> orderDetailDtos)
        {
            // This counts distinct product codes, not quantities: lines for A, A and B give 2.
            var quantities = orderDetailDtos.Select(g => g.ProductCode).Distinct().Count();
            // Only quantity-type lines add bags, e.g. quantities 3 and 2 give 5. A null Quantity
            // counts as 0.
            var totalBag = orderDetailDtos.Where(o => o.OrderType == Shared.Enums.OrderType.Quantity).Sum(s => s.Quantity ?? 0);
            // Weight is summed over every line, whatever its order type, and formatted with an
            // empty prefix and suffix.
            var totalWeight = WeightUnitHelper.GetWeightValueWithSuffixAndUnit(orderDetailDtos.Sum(k => k.TotalWeight ?? 0), DataModel.CurrentUser.WeightUnit, string.Empty, string.Empty);
            // With no bags, for example when every line is weight-based, the template without a
            // bag count is used.
            if (totalBag != 0)
            {
                return string.Format(Strings["OrderInfoDetails"], quantities, NumberHelper.GetPostFixForPluralIfNeeded(quantities, Strings["PostfixForPlural"]), totalBag, NumberHelper.GetPostFixForPluralIfNeeded(totalBag, Strings["PostfixForPlural"]), totalWeight);

            }
            return string.Format(Strings["OrderInfoDetailsWithoutBag"], quantities, NumberHelper.GetPostFixForPluralIfNeeded(quantities, Strings["PostfixForPlural"]), totalWeight);

        }
        protected override string GetEstimatedAmountNote()
        {
            return Strings["CustomerBasedPricingNoteForCam"];
        }
    }
}
