/*
 * Carries search conditions for support requests: a content text plus status, time and vote
 * filters. The filter enums come from EvbeNex.Core.Enums, not from the Shared enums that
 * SupportRequest uses.
 */
using System.Runtime.Serialization;
using EvbeNex.Core.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SupportRequestFilter
    {
        [DataMember(Name = "Content")]
        public string Content { get; set; }

        [DataMember(Name = "StatusFilter")]
        public FilterStatus StatusFilter { get; set; }

        [DataMember(Name = "TimeFilter")]
        public FilterTime TimeFilter { get; set; }

        [DataMember(Name = "VoteFilter")]
        public FilterVote VoteFilter { get; set; }
    }
}
