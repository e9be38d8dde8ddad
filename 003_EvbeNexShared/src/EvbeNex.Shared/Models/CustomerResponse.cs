/*
 * A flat customer summary with a Guid Id, a name and a customer code. All three keys are required
 * when read with DataContractSerializer, and the class does not derive from BaseDto.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class CustomerResponse
    {
        [DataMember(Name = "Id", IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(Name = "CustomerName", IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(Name = "CustomerCode", IsRequired = true)]
        public string CustomerCode { get; set; }
    }
}
