/*
 * Viet order-detail screen, inheriting all layout, binding and analytics unchanged.
 */
using EvbeNex.Core.ViewModels.Orders.OrderDetails;

namespace EvbeNex.Droid.Views.Orders.OrderDetails
{
    public class VietOrderDetailView: BaseOrderDetailView
    {
    }
}
