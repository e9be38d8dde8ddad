using EvbeNex.Core.Services.Inteface;

namespace EvbeNex.Core.ViewModels.Orders.Orders
{
    /// <summary>
    /// The cart: builds a new order from DataModel.OrderModel
    /// </summary>
    public class OrderViewModel : BaseOrderViewModel
    {
        /// <summary>
        /// All behaviour comes from BaseOrderViewModel. This constructor only passes the same two
        /// services on to it.
        /// </summary>
        public OrderViewModel(ICustomerCodeService customerCodeService, IFactoryService factoryService)
            : base(customerCodeService, factoryService)
        {
        }
    }
}
