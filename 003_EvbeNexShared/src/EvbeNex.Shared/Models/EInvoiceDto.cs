/*
 * Describes one e-invoice on top of the members inherited from BaseDto, with camelCase wire names
 * for all members except SalesOrderId.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class EInvoiceDto : BaseDto
    {
        [DataMember(Name = "invoiceNumber")]
        public string InvoiceNumber { get; set; }

        [DataMember(Name = "link")]
        public string Link { get; set; }

        [DataMember(Name = "status")]
        public EInvoiceStatus Status { get; set; }

        [DataMember(Name = "issuedDate")]
        public DateTime IssuedDate { get; set; }

        /// <summary>
        /// Serialized as "SalesOrderId" in Pascal case, so clients must read it under that exact
        /// spelling.
        /// </summary>
        [DataMember(Name = "SalesOrderId")]
        public string SalesOrderId { get; set; }
    }
}
