/*
 * Describes one order line, holding product, quantity, weight, unit price, order type, requested
 * delivery date, stock and ordinal, with a derived total price.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderDetailDto
    {
        [DataMember(Name = "productCode")]
        public string ProductCode { get; set; }

        [DataMember(Name = "productCodeDto")]
        public ProductCodeDto ProductCodeDto { get; set; }

        [DataMember(Name = "quantity")]
        public int? Quantity { get; set; }

        [DataMember(Name = "totalWeight")]
        public double? TotalWeight { get; set; }

        /// <summary>
        /// Priced by weight, not quantity: a weight of 2.5 and a unit price of 4.0 give 10.0. A
        /// null weight or unit price yields null. Without DataMember, this value is not serialized.
        /// </summary>
        public double? TotalPrice { get { return TotalWeight * UnitPrice; } }

        [DataMember(Name = "unitPrice")]
        public double? UnitPrice { get; set; }

        [DataMember(Name = "orderType")]
        public OrderType OrderType { get; set; }

        [DataMember(Name = "requestedDeliveryDate")]
        public DateTime? RequestedDeliveryDate { get; set; }

        [DataMember(Name = "stock")]
        public int? Stock { get; set; }

        [DataMember(Name = "ordinal")]
        public int Ordinal { get; set; }
    }
}
