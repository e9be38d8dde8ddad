/*
 * Maps MyOrdersDto orders to Viet rows. A null DTO or null order list yields null, and because
 * Select is deferred, new rows are built on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public class VietOrderListViewModel : BaseOrderListViewModel
    {
        public override IEnumerable<BaseOrderListItemViewModel> CreateOrderListItemViewModels(MyOrdersDto orderDto)
        {
            List<ShortOrderDto> ordersList = orderDto?.Orders;

            return ordersList?.Select(x => new VietOrderListItemViewModel(x));
        }
    }
}
