/*
 * Shows the payment amount only when the order has a final price of zero or more, so a missing
 * price hides it. The Cam and Viet subclasses call this hook first, before building their tables.
 */
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.SalesOrders.SalesStaff
{
    public abstract class BaseSalesOrderForSalesStaffViewModel : BaseSalesOrderViewModel
    {

        protected BaseSalesOrderForSalesStaffViewModel(IOrderService orderService) : base(orderService) { }

        protected override void InitCountryBasedProperties(SalesOrderDto salesOrder)
        {
            IsPaymentAmountShown = salesOrder.TotalFinalPrice.HasValue && salesOrder.TotalFinalPrice.Value >= 0;
        }
    }
}
