using EvbeNex.Core.Services.Inteface;

namespace EvbeNex.Core.ViewModels.Orders.Orders
{
    /// <summary>
    /// Edits the lines of a saved order (an EditOrderModel, kept apart from the cart)
    /// </summary>
    public class EditOrderViewModel : BaseOrderViewModel
    {
        /// <summary>
        /// All behaviour comes from BaseOrderViewModel. This constructor only passes the customer
        /// code service and the factory service on to it.
        /// </summary>
        public EditOrderViewModel(ICustomerCodeService customerCodeService, IFactoryService factoryService)
            : base(customerCodeService, factoryService)
        {
        }
    }
}
