/*
 * A sales order as reported back. It holds an order number, a QR code, an ERP status, weight and
 * price figures, a delivery date, truck details, e-invoice links, notes and a list of
 * SalesOrderDetailDto lines. Its keys mix PascalCase and camelCase, so each Name must match the
 * other side exactly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SalesOrderDto
    {
        [DataMember(Name = "OrderNumber")]
        public string OrderNumber { get; set; }

        [DataMember(Name = "QRCode")]
        public string QRCode { get; set; }

        [DataMember(Name = "eRPOrderStatus")]
        public ERPOrderStatus ERPOrderStatus { get; set; }

        [DataMember(Name = "weight")]
        public double? Weight { get; set; }

        [DataMember(Name = "priceAfterPromotion")]
        public double? PriceAfterPromotion { get; set; }

        [DataMember(Name = "discount")]
        public double? Discount { get; set; }

        [DataMember(Name = "totalFinalPrice")]
        public double? TotalFinalPrice { get; set; }

        [DataMember(Name = "confirmedDeliveryDate")]
        public DateTime? ConfirmedDeliveryDate { get; set; }

        [DataMember(Name = "truckPlateNumber")]
        public string TruckPlateNumber { get; set; }

        /// <summary>
        /// The property is named TruckPlateDeliveryTime, but the wire key is truckDeliveryTime.
        /// </summary>
        [DataMember(Name = "truckDeliveryTime")]
        public DateTime? TruckPlateDeliveryTime { get; set; }

        [DataMember(Name = "eInvoiceLinks")]
        public List<EInvoiceDto> EInvoiceLinks { get; set; }

        /// <summary>
        /// Marked Obsolete, so any code that reads or writes Reason gets a compiler warning;
        /// SalesAccountantNote is the note field beside it.
        /// </summary>
        [DataMember(Name = "Reason")]
        [Obsolete("From API version 2.1")]
        public string Reason { get; set; }

        [DataMember(Name = "SalesAccountantNote")]
        public string SalesAccountantNote { get; set; }

        [DataMember(Name = "salesOrderDetails")]
        public List<SalesOrderDetailDto> SalesOrderDetails { get; set; }
    }
}
