/*
 * Delivery and invoice details for an order, with ERP and local numbers, link, password, dates,
 * weight, total and plate number; every member is marked IsRequired, so the data contract
 * serializer fails when input lacks any of them.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderDeliveredInfo
    {
        /// <summary>
        /// The wire name keeps the underscore, so payloads must use Invoice_ERPID rather than the
        /// property name.
        /// </summary>
        [DataMember(Name = "Invoice_ERPID", IsRequired = true)]
        public int InvoiceERPID { get; set; }

        [DataMember(Name = "InvoiceNumber", IsRequired = true)]
        public string InvoiceNumber { get; set; }

        [DataMember(Name = "Invoice_ERPNumber", IsRequired = true)]
        public string InvoiceERPNumber { get; set; }

        [DataMember(Name = "Link", IsRequired = true)]
        public string Link { get; set; }

        [DataMember(Name = "IssuedDate", IsRequired = true)]
        public DateTime IssuedDate { get; set; }

        [DataMember(Name = "Password", IsRequired = true)]
        public string Password { get; set; }

        [DataMember(Name = "DeliveryDate", IsRequired = true)]
        public DateTime DeliveryDate { get; set; }

        [DataMember(Name = "Weight", IsRequired = true)]
        public int Weight { get; set; }

        [DataMember(Name = "Total", IsRequired = true)]
        public double Total { get; set; }

        [DataMember(Name = "PlateNumber", IsRequired = true)]
        public string PlateNumber { get; set; }

        [DataMember(Name = "OrderNumber", IsRequired = true)]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Unlike InvoiceERPID, this ERP identifier is a string, and its wire name is Order_ERPID.
        /// </summary>
        [DataMember(Name = "Order_ERPID", IsRequired = true)]
        public string OrderERPID { get; set; }
    }
}
