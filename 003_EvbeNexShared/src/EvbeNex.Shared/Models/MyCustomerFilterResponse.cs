/*
 * Holds two enum selections, a CustomerCodeType and a CustomerInfoType, each serialized under its
 * own property name.
 */
using EvbeNex.Shared.Enums;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class MyCustomerFilterResponse
    {
        [DataMember(Name = "CustomerCodeType")]
        public CustomerCodeType CustomerCodeType { get; set; }

        [DataMember(Name = "CustomerInfoType")]
        public CustomerInfoType CustomerInfoType { get; set; }
    }
}
