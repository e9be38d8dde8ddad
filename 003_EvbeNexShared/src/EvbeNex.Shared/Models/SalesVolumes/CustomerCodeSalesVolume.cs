/*
 * The sales quantity of one customer code, which is identified by its id and its ErpCustomerCode.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class CustomerCodeSalesVolume
    {
        [DataMember(Name = "CustomerCodeId")]
        public Guid CustomerCodeId { get; set; }

        [DataMember(Name = "ErpCustomerCode")]
        public string ErpCustomerCode { get; set; }

        [DataMember(Name = "Quantity")]
        public double Quantity { get; set; }
    }
}
