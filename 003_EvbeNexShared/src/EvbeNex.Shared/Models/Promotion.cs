/*
 * Promotion with title, content, image, attachments and type enums, plus read, confirmation and
 * terms-acceptance state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Promotion : BaseDto
    {
        [DataMember(IsRequired = true, Name = "Title")]
        public string Title { get; set; }

        [DataMember(IsRequired = true, Name = "Content")]
        public string Content { get; set; }

        /// <summary>
        /// Each attachment carries its own PromotionId.
        /// </summary>
        [DataMember(Name = "AttachmentFiles")]
        public List<PromotionAttachment> AttachmentFiles { get; set; }

        [DataMember(Name = "ImagePath")]
        public string ImagePath { get; set; }

        /// <summary>
        /// CreatedTime is not nullable, so an absent value becomes DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "CreatedTime")]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "IsRead")]
        public bool IsRead { get; set; }

        [DataMember(Name = "PromotionType")]
        public PromotionType PromotionType { get; set; }

        [DataMember(Name = "FileType")]
        public FileType FileType { get; set; }

        [DataMember(Name = "ConfirmStatus")]
        public ConfirmStatus ConfirmStatus { get; set; }

        [DataMember(Name = "ConfirmBy")]
        public string ConfirmBy { get; set; }

        /// <summary>
        /// ProUserCount is a string, not a number, so clients receive it as text.
        /// </summary>
        [DataMember(Name = "ProUserCount")]
        public string ProUserCount { get; set; }

        [DataMember(Name = "RequestConfirm")]
        public bool RequestConfirm { get; set; }

        /// <summary>
        /// The property is named IsTermsAccepted but the wire name is IsAcceptedTerms, so clients
        /// must send and read the latter.
        /// </summary>
        [DataMember(Name = "IsAcceptedTerms")]
        public bool IsTermsAccepted { get; set; }

        /// <summary>
        /// Nullable, so a promotion can carry no accepted term id.
        /// </summary>
        [DataMember(Name = "TermIdAccepted")]
        public Guid? TermIdAccepted { get; set; }
    }
}
