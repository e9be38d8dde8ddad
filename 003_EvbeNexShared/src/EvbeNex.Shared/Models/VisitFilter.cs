/*
 * Visit search criteria: a date range, report status, customer, contact, visit type and SaleManId.
 * Every member is nullable, so a filter can set any subset of them and leave the rest null.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class VisitFilter
    {
        [DataMember(Name = "StartDate")]
        public DateTime? StartDate { get; set; }

        [DataMember(Name = "EndDate")]
        public DateTime? EndDate { get; set; }

        [DataMember(Name = "Status")]
        public VisitReportStatus? Status { get; set; }

        [DataMember(Name = "CustomerId")]
        public Guid? CustomerId { get; set; }

        [DataMember(Name = "ContactId")]
        public Guid? ContactId { get; set; }

        [DataMember(Name = "VisitTypeId")]
        public Guid? VisitTypeId { get; set; }

        [DataMember(Name = "SaleManId")]
        public Guid? SaleManId { get; set; }
    }
}
