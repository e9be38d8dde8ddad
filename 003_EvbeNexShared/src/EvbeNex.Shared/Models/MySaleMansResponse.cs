/*
 * A salesman's Guid and display name, both under required keys. The class does not derive from
 * BaseDto, so its identifier is named SaleManId.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class MySaleMansResponse
    {
        [DataMember(Name = "SaleManId", IsRequired = true)]
        public Guid SaleManId { get; set; }

        [DataMember(Name = "SaleManName", IsRequired = true)]
        public string SaleManName { get; set; }
    }
}
