/*
 * Pairs a SupportStatus, the same type SupportRequest.Status uses, with a count as one serialized
 * row.
 */
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SupportRequestCountByStatus
    {
        [DataMember(Name = "Status")]
        public SupportStatus Status { get; set; }

        [DataMember(Name = "Count")]
        public int Count { get; set; }
    }
}
