/*
 * Visit record with when and why the visit happens, who took part, which customer, the report
 * content and status, a next visit date, and its attachments and feedback. A payload that lacks
 * StartDate, VisitTypeId, VisitReasonId, Participants, CustomerId or ProUserContactText is
 * rejected by a serializer that enforces IsRequired. VisitResponse extends this class with display
 * fields.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Visit
    {
        public Visit()
        {
        }

        /// <summary>
        /// Optional on the wire; when it is omitted, the property keeps its type's default.
        /// </summary>
        [DataMember(IsRequired = false, Name = "Id")]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true, Name = "StartDate")]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true, Name = "VisitTypeId")]
        public Guid VisitTypeId { get; set; }

        [DataMember(IsRequired = false, Name = "VisitTypeOtherText")]
        public string VisitTypeOtherText { get; set; }

        [DataMember(IsRequired = true, Name = "VisitReasonId")]
        public Guid VisitReasonId { get; set; }

        [DataMember(IsRequired = false, Name = "VisitReasonOtherText")]
        public string VisitReasonOtherText { get; set; }

        [DataMember(IsRequired = true, Name = "Participants")]
        public string Participants { get; set; }

        [DataMember(IsRequired = true, Name = "CustomerId")]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true, Name = "ProUserContactText")]
        public string ProUserContactText { get; set; }

        [DataMember(IsRequired = false, Name = "ReportDate")]
        public DateTime? ReportDate { get; set; }

        [DataMember(IsRequired = false, Name = "Content")]
        public string Content { get; set; }

        [DataMember(IsRequired = false, Name = "Location")]
        public string Location { get; set; }

        [DataMember(IsRequired = false, Name = "VisitReportStatus")]
        public VisitReportStatus? VisitReportStatus { get; set; }

        [DataMember(IsRequired = false, Name = "NextVisit")]
        public DateTime? NextVisit { get; set; }

        /// <summary>
        /// Marked optional but not nullable, so an absent value leaves the type's default rather
        /// than null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "SalesManId")]
        public Guid SalesManId { get; set; }

        [DataMember(Name = "VisitAttachments")]
        public ICollection<VisitAttachment> VisitAttachments { get; set; }

        /// <summary>
        /// Wire name is the singular "VisitFeedBack", while the property is VisitFeedBacks.
        /// </summary>
        [DataMember(Name = "VisitFeedBack")]
        public ICollection<VisitFeedback> VisitFeedBacks { get; set; }
    }
}
