/*
 * Carries one customer's sales quantity, keyed by the customer's id and CustomerCDNCode, as a data
 * contract whose member names match the properties.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class CustomerInfoSalesVolume
    {
        [DataMember(Name = "CustomerInfoId")]
        public Guid CustomerInfoId { get; set; }

        [DataMember(Name = "CustomerCDNCode")]
        public string CustomerCDNCode { get; set; }

        [DataMember(Name = "Quantity")]
        public double Quantity { get; set; }
    }
}
