/*
 * Pairs a category name with its quantity, one entry of the per-category list in
 * SalesVolumeDetails.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class ProductCategorySalesVolume
    {
        [DataMember(Name = "CategoryName")]
        public string CategoryName { get; set; }

        [DataMember(Name = "Quantity")]
        public double Quantity { get; set; }
    }
}
