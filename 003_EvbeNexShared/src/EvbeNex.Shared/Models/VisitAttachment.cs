/*
 * One visit attachment: a name, a path and the required content as a Base64String.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class VisitAttachment
    {
        [DataMember(Name = "AttachmentName")]
        public string AttachmentName { get; set; }

        [DataMember(Name = "Path")]
        public string Path { get; set; }

        [DataMember(Name = "Base64String", IsRequired = true)]
        public string Base64String { get; set; }
    }
}
