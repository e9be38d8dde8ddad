/*
 * An Attachment tied to one promotion by PromotionId, with a display name for the file.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class PromotionAttachment : Attachment
    {
        [DataMember(Name = "PromotionId")]
        public Guid PromotionId { get; set; }

        [DataMember(Name = "AttachmentName")]
        public string AttachmentName { get; set; }
    }
}
