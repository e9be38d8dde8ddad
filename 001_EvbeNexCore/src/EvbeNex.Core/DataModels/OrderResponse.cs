/*
 * Carries the outcome of an order: its optional id, confirm code, order number, update time,
 * optional weight and price totals and status, with no logic.
 */
using System;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.DataModels
{
    public class OrderResponse
    {
        public Guid? OrderId { get; set; }
        public string ConfirmCode { get; set; }
        public string OrderNumber { get; set; }
        public DateTime UpdateTime { get; set; }
        public double? TotalWeight { get; set; }
        public double? TotalPrice { get; set; }
        public OrderStatus OrderStatus { get; set; }
    }
}
