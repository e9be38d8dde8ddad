/*
 * One entry in a visit report's status history: the sale manager's name, the status that was set,
 * when it changed and the manager's note, all under camelCase wire names.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class VisitReportHistory
    {
        [DataMember(Name = "saleManagerName")]
        public string SaleManagerName { get; set; }

        [DataMember(Name = "visitReportStatus")]
        public VisitReportStatus VisitReportStatus { get; set; }

        [DataMember(Name = "updatedTime")]
        public DateTime UpdatedTime { get; set; }

        [DataMember(Name = "noteFromSaleManager")]
        public string NoteFromSaleManager { get; set; }
    }
}
