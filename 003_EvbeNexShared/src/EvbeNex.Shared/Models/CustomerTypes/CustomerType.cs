/*
 * A named customer type: the Id from BaseDto plus a required Name.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class CustomerType : BaseDto
    {
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name { get; set; }
    }
}
