/*
 * Visit reason entry with display text, id and an integer No, all required, the same shape that
 * VisitType uses.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class VisitReason
    {
        [DataMember(Name = "VisitReasonText", IsRequired = true)]
        public string VisitReasonText { get; set; }

        [DataMember(Name = "VisitReasonId", IsRequired = true)]
        public Guid VisitReasonId { get; set; }

        [DataMember(Name = "No", IsRequired = true)]
        public int No { get; set; }
    }
}
