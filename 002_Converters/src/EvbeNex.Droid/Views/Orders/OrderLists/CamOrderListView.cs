/*
 * Cam order-list screen with the base layout and analytics.
 */
using EvbeNex.Core.ViewModels.Orders.OrderLists;

namespace EvbeNex.Droid.Views.Orders.OrderLists
{
    public class CamOrderListView : BaseOrderListView
    { }
}
