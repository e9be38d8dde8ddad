/*
 * Extends UserDto with two optional dealer codes; IsRequired = false lets either code be absent
 * when deserializing.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class CustomerAppUserDto : UserDto
    {
        [DataMember(IsRequired = false, Name = "DealerCode1")]
        public string DealerCode1 { get; set; }
        [DataMember(IsRequired = false, Name = "DealerCode2")]
        public string DealerCode2 { get; set; }
    }
}
