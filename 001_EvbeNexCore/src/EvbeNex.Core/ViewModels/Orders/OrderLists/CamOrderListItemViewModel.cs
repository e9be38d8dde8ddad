/*
 * Concrete order row that adds nothing of its own and only forwards the DTO to the base row.
 */
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public class CamOrderListItemViewModel : BaseOrderListItemViewModel
    {
        public CamOrderListItemViewModel(ShortOrderDto orderResponse) : base(orderResponse)
        {
        }
    }
}
