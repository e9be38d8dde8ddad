/*
 * Pairs an address string with its Guid Id and carries no serialization attributes.
 */
using System;

namespace EvbeNex.Shared.Models
{
    public class DeliveryAddress
    {
        public Guid Id { get; set; }
        public string Address { get; set; }
    }
}
