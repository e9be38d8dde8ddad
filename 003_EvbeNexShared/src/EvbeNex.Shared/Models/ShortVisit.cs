/*
 * Condensed visit row with customer, start date, optional report status, visit type and reason
 * with their texts and free-text alternatives, location, and feedback fields.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ShortVisit
    {
        /// <summary>
        /// Wire names mix camelCase ("id", "customerCode", "startDate", "visitTypeText") with
        /// Pascal case ("VisitTypeId", "Location", "Feedback…"); names are matched exactly.
        /// </summary>
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "customerCode")]
        public string CustomerCode { get; set; }

        [DataMember(Name = "customerName")]
        public string CustomerName { get; set; }

        [DataMember(Name = "startDate")]
        public DateTime StartDate { get; set; }

        [DataMember(Name = "visitReportStatus")]
        public VisitReportStatus? VisitReportStatus { get; set; }

        [DataMember(Name = "VisitTypeId")]
        public Guid VisitTypeId { get; set; }

        [DataMember(Name = "visitTypeText")]
        public string VisitTypeText { get; set; }

        [DataMember(Name = "VisitReasonId")]
        public Guid VisitReasonId { get; set; }

        [DataMember(Name = "VisitReasonText")]
        public string VisitReasonText { get; set; }

        [DataMember(Name = "VisitReasonOtherText")]
        public string VisitReasonOtherText { get; set; }

        [DataMember(Name = "VisitTypeOtherText")]
        public string VisitTypeOtherText { get; set; }

        [DataMember(Name = "Location")]
        public string Location { get; set; }

        [DataMember(Name = "FeedbackContent")]
        public string FeedbackContent { get; set; }

        [DataMember(Name = "FeedbackBy")]
        public string FeedbackBy { get; set; }

        /// <summary>
        /// A string here, while VisitResponse carries FeedbackTime as a DateTime, so mapping
        /// between them needs formatting or parsing.
        /// </summary>
        [DataMember(Name = "FeedbackTime")]
        public string FeedbackTime { get; set; }
    }
}
