/*
 * One line of a sales order, under camelCase keys. It holds a product code, an optional quantity,
 * weight and unit price, and an order type enum.
 */
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SalesOrderDetailDto
    {
        [DataMember(Name = "productCode")]
        public string ProductCode { get; set; }

        /// <summary>
        /// The nullable numbers stay null when not supplied, rather than being read as zero.
        /// </summary>
        [DataMember(Name = "quantity")]
        public int? Quantity { get; set; }

        [DataMember(Name = "totalWeight")]
        public double? TotalWeight { get; set; }

        [DataMember(Name = "unitPrice")]
        public double? UnitPrice { get; set; }

        [DataMember(Name = "orderType")]
        public OrderType OrderType { get; set; }
    }
}
