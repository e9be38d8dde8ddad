/*
 * Carries a single background image URL, serialized under the wire name BackgroundImageUrl.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class BackgroundImage
    {
        [DataMember(Name = "BackgroundImageUrl")]
        public string BackgroundImageUrl { get; set; }
    }
}
