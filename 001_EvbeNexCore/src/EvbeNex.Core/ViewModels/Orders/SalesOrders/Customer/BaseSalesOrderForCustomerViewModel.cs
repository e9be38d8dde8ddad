/*
 * Turns on the payment amount for every order, whatever its values; GetPickingNote is still left
 * to subclasses.
 */
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.SalesOrders.Customer
{
    public abstract class BaseSalesOrderForCustomerViewModel : BaseSalesOrderViewModel
    {
        protected BaseSalesOrderForCustomerViewModel(IOrderService orderService) : base(orderService) { }

        protected override void InitCountryBasedProperties(SalesOrderDto salesOrder)
        {
            IsPaymentAmountShown = true; // must display for COM, VIE
        }
    }
}
