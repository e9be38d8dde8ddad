/*
 * Concrete order row built by VietOrderListViewModel; all of its behaviour comes from the base
 * row.
 */
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public class VietOrderListItemViewModel : BaseOrderListItemViewModel
    {
        public VietOrderListItemViewModel(ShortOrderDto orderResponse) : base(orderResponse)
        {
        }
    }
}
