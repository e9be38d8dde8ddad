/*
 * Pairs a product code with its quantity, one entry of the per-product list in SalesVolumeDetails.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class ProductCodeSalesVolume
    {
        [DataMember(Name = "ProductCode")]
        public string ProductCode { get; set; }

        [DataMember(Name = "Quantity")]
        public double Quantity { get; set; }
    }
}
