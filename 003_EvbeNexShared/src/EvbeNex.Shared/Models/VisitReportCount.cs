/*
 * Five required counters for visit reports: the total visit count and counts for reports not yet
 * updated, approved, sent and rejected. All are ints, so each is zero when an instance is built in
 * code without setting it.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class VisitReportCount
    {
        [DataMember(Name = "VisitCount", IsRequired = true)]
        public int VisitCount { get; set; }

        [DataMember(Name = "ReportNotYetUpdatedCount", IsRequired = true)]
        public int ReportNotYetUpdatedCount { get; set; }

        [DataMember(Name = "ReportApprovedCount", IsRequired = true)]
        public int ReportApprovedCount { get; set; }

        [DataMember(Name = "ReportSentCount", IsRequired = true)]
        public int ReportSentCount { get; set; }

        [DataMember(Name = "ReportRejectedCount", IsRequired = true)]
        public int ReportRejectedCount { get; set; }
    }
}
