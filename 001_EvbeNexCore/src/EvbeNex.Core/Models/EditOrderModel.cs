namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Models;
    using System.Collections.Generic;

    /// <summary>
    /// Model that stores a data and state of order that is currently being edited for user 
    /// </summary>
    public class EditOrderModel : OrderModel
    {
        public OrderResponseDto OrderResponse { get; set; }

        public EditOrderModel(BaseCustomerCodeDto customerCode, IEnumerable<OrderItemLineModel> completeOrderItemLines, IEnumerable<Stock> stocks, OrderResponseDto orderResponse)
            : base(customerCode, completeOrderItemLines, stocks)
        {
            OrderResponse = orderResponse;
        }
    }
}
