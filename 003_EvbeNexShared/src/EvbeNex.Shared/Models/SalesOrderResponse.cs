/*
 * Identifies one sales order by number, with its ERP status and QR code string, under PascalCase
 * wire keys.
 */
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SalesOrderResponse
    {
        [DataMember(Name = "OrderNumber")]
        public string OrderNumber { get; set; }

        [DataMember(Name = "ERPOrderStatus")]
        public ERPOrderStatus ERPOrderStatus { get; set; }

        [DataMember(Name = "QRCode")]
        public string QRCode { get; set; }
    }
}
