/*
 * Holds an Id from BaseDto plus a required Path string, serialized under the key Path.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Attachment : BaseDto
    {
        [DataMember(Name = "Path", IsRequired = true)]
        public string Path { get; set; }
    }
}
