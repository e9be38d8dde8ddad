/*
 * Adds nothing to Attachment; it is the attachment type SupportRequest carries.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class RequestAttachment : Attachment
    {
    }
}
