/*
 * Carries, as event data, an order update action and the ordered product it applies to; the
 * constructor sets both.
 */
using System;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.DataModels
{
    public class UpdateOrderedProductEventArgs : EventArgs
    {
        public OrderUpdateAction Action { get; set; }
        public OrderedProduct Product { get; set; }

        public UpdateOrderedProductEventArgs(OrderUpdateAction action, OrderedProduct product)
        {
            Action = action;
            Product = product;
        }
    }
}
