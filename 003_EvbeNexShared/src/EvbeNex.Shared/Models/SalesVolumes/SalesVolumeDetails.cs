/*
 * Bundles one sales volume result for serialization: an overall total with its update time, a
 * quantity per period, and lists of quantities per product code, per product category and per
 * customer code. Each member is named explicitly in the data contract, and the lists have no
 * initializers, so they stay null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class SalesVolumeDetails
    {
        [DataMember(Name = "SalesVolumesTotal")]
        public SalesVolumeTotal SalesVolumesTotal { get; set; }

        [DataMember(Name = "PeriodQuantity")]
        public double[] PeriodQuantity { get; set; }

        [DataMember(Name = "ProductCodeSalesVolumes")]
        public List<ProductCodeSalesVolume> ProductCodeSalesVolumes { get; set; }

        [DataMember(Name = "ProductCategorySalesVolumes")]
        public List<ProductCategorySalesVolume> ProductCategorySalesVolumes { get; set; }

        [DataMember(Name = "CustomerCodeSalesVolumes")]
        public List<CustomerCodeSalesVolume> CustomerCodeSalesVolumes { get; set; }
    }
}
