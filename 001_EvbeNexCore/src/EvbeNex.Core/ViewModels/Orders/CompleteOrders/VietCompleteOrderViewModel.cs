/*
 * Another country-specific version of the order-completion screen built on
 * BaseCompleteOrderViewModel, with a separate table layout and summary. The rows show code,
 * quantity, weight and date. The summary uses a fixed label plus a bracketed total weight. It adds
 * no extra validation, so only the base checks run.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;


namespace EvbeNex.Core.ViewModels.Orders.CompleteOrders
{
    public class VietCompleteOrderViewModel : BaseCompleteOrderViewModel
    {
        public VietCompleteOrderViewModel(IFactoryService factoryService, IOrderService orderService, IProductCodeService productCodeService) :
            base(factoryService, orderService, productCodeService)
        {
            OrderItemLineColumnWidthPercents = new[] { 0.35f, 0.15f, 0.25f, 0.25f };
        }

        public override void OnActive()
        {
            base.OnActive();
            // Header order must follow the cell order in InitOrderItemLines. WeightTitle comes
            // from the base class.
            ItemLineTableTitles = new[] { Strings["ProductCode"], Strings["ProductQuantityShort"], WeightTitle, Strings["RequestedDeliveryDateShortForm"] };
        }

        protected override void InitOrderItemLines(IEnumerable<OrderDetailDto> orderDetails)
        {
            OrderItemLineItemViewModels = orderDetails.Select(k => new OrderItemLineForTableViewModel(
                new[]
                {
                    k.ProductCode,
                    k.OrderType != OrderType.Quantity ? string.Empty : k.Quantity?.ToString(),
                    WeightUnitHelper.GetWeightValueByWeightUnit(k.TotalWeight ?? 0,DataModel.CurrentUser.WeightUnit),
                    k.RequestedDeliveryDate.HasValue ? k.RequestedDeliveryDate.Value.ToString("dd/MM") : string.Empty
                }, new[] { TextAlignment.Left, TextAlignment.Center, TextAlignment.Center, TextAlignment.Center }, OrderItemLineColumnWidthPercents)).ToList();
        }

        protected override void InitOrderInfo(List<OrderDetailDto> orderDetailDtos)
        {
            if (orderDetailDtos == null)
            {
                return;
            }

            // OrderInfo is only a fixed label here. The totals go into TotalWeight.
            OrderInfo = Strings["OrderInfo"];
            var totalKg = orderDetailDtos.Sum(k => k.TotalWeight ?? 0);
            // The sum over all lines is wrapped in the "(" and ")" passed as prefix and suffix.
            TotalWeight =
                WeightUnitHelper.GetWeightValueWithSuffixAndUnit(totalKg, DataModel.CurrentUser.WeightUnit, "(", ")");
        }
        protected override string GetEstimatedAmountNote()
        {
            return Strings["CustomerBasedPricingNote"];
        }
    }
}
