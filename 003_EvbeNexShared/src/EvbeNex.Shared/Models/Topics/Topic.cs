/*
 * A BaseDto with a name and a type, both free strings, serialized under the same names.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Topic : BaseDto
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Type")]
        public string Type { get; set; }
    }
}
