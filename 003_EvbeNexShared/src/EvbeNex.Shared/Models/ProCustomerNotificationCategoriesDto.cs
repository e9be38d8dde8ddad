/*
 * Bundles what one customer view may show: each required CanView flag comes with optional values
 * for that category, namely the AccountReceivable value and time, the sales volume total, the
 * customer code discount, and the latest EInvoice and AccRecTrans item contents.
 */
using EvbeNex.Shared.Models.SalesVolumes;
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ProCustomerNotificationCategoriesDto
    {
        [DataMember(Name = "CanViewAccountReveivableValue", IsRequired = true)]
        public bool CanViewAccountReveivableValue { get; set; }

        [DataMember(Name = "AccountReceivableValue", IsRequired = false)]
        public double? AccountReceivableValue { get; set; }

        /// <summary>
        /// Serialized as "UpdatedTime" rather than under the property name, so the wire name and
        /// the C# name differ.
        /// </summary>
        [DataMember(Name = "UpdatedTime", IsRequired = false)]
        public DateTime? AccountReceivableUpdatedTime { get; set; }

        /// <summary>
        /// On the wire this flag is "CanViewCustomerSaleVolumeTotal", while the property name has
        /// no "Total".
        /// </summary>
        [DataMember(Name = "CanViewCustomerSaleVolumeTotal", IsRequired = true)]
        public bool CanViewCustomerSaleVolume { get; set; }

        [DataMember(Name = "SalesVolumeTotal", IsRequired = false)]
        public SalesVolumeTotal SalesVolumeTotal { get; set; }

        [DataMember(Name = "CanViewCustomerCodeDiscount", IsRequired = true)]
        public bool CanViewCustomerCodeDiscount { get; set; }

        [DataMember(Name = "CustomerCodeDiscountMonthValue", IsRequired = false)]
        public double? CustomerCodeDiscountMonthValue { get; set; }

        [DataMember(Name = "CustomerCodeDiscountMonthUpdatedTime", IsRequired = false)]
        public DateTime? CustomerCodeDiscountMonthUpdatedTime { get; set; }

        /// <summary>
        /// Unlike the other optional values, it has no CanView flag paired with it.
        /// </summary>
        [DataMember(Name = "LatestBusinessInfoItemContent", IsRequired = false)]
        public string LatestBusinessInfoItemContent { get; set; }

        [DataMember(Name = "CanViewEInvoiceNotify", IsRequired = true)]
        public bool CanViewEInvoiceNotify { get; set; }

        [DataMember(Name = "LatestEInvoiceItemContent", IsRequired = false)]
        public string LatestEInvoiceItemContent { get; set; }

        [DataMember(Name = "CanViewAccRecTransNotify", IsRequired = true)]
        public bool CanViewAccRecTransNotify { get; set; }

        [DataMember(Name = "LatestAccRecTransItemContent", IsRequired = false)]
        public string LatestAccRecTransItemContent { get; set; }
    }
}
