/*
 * One feedback entry on a visit, with optional timestamps, visit and updating-user ids, a report
 * status, text content, a deletion flag and attached files.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class VisitFeedback
    {
        [DataMember(Name = "UpdatedTime")]
        public DateTime? UpdatedTime { get; set; }

        [DataMember(Name = "CreatedTime")]
        public DateTime? CreatedTime { get; set; }

        [DataMember(Name = "VisitId")]
        public Guid? VisitId { get; set; }

        [DataMember(Name = "UpdateUserId")]
        public Guid? UpdateUserId { get; set; }

        [DataMember(Name = "VisitReportStatus")]
        public VisitReportStatus VisitReportStatus { get; set; }

        [DataMember(Name = "Content")]
        public string Content { get; set; }

        /// <summary>
        /// Boolean deletion flag carried with the entry itself; it is false unless set.
        /// </summary>
        [DataMember(Name = "IsDelete")]
        public bool IsDelete { get; set; }

        /// <summary>
        /// Virtual, so a subclass can override the attachment collection.
        /// </summary>
        [DataMember(Name = "AttachmentFiles")]
        public virtual ICollection<VisitAttachment> AttachmentFiles { get; set; }
    }
}
