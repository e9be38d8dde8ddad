/*
 * Plain order summary with no serialization attributes, giving status, creation time, customer
 * code and two weight totals, one for the order and one for its sales orders.
 */
using EvbeNex.Shared.Enums;
using System;

namespace EvbeNex.Shared.Models
{
    public class SalesStaffOrderDto
    {
        public Guid Id { get; set; }

        public string ConfirmCode { get; set; }

        public OrderStatus OrderStatus { get; set; }

        public DateTime CreatedTime { get; set; }

        public string CustomerCode { get; set; }

        public double TotalWeightOfOrder { get; set; }

        public double TotalWeightOfSalesOrders { get; set; }
    }
}
