using System;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.DataModels.Responses
{
    /// <summary>
    /// The choices of a visit/report filter screen, passed to the filter screen and back to the list
    /// </summary>
    public class VisitFilterResponse
    {
        public KeyValueCommonResponse Customer { get; set; }

        public KeyValueCommonResponse TypeOfVisit { get; set; }

        public KeyValueCommonResponse MyEmployee { get; set; }

        public DateTime? StartDate { get; set; }

        public VisitReportStatus? visitReportStatus { get; set; }
    }
}
