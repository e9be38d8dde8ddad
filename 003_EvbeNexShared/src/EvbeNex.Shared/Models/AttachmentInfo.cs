/*
 * Wire shape of one attachment: Content is the only mandatory member, while FileName and Path may
 * be left out of the payload.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class AttachmentInfo
    {
        [DataMember(Name = "Content", IsRequired = true)]
        public string Content { get; set; }

        [DataMember(Name = "FileName", IsRequired = false)]
        public string FileName { get; set; }

        [DataMember(Name = "Path", IsRequired = false)]
        public string Path { get; set; }
    }
}
