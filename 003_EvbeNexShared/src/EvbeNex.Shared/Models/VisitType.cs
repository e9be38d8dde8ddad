/*
 * Visit type entry with display text, id and an integer No, matching VisitReason's shape; all
 * three are required.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class VisitType
    {
        [DataMember(Name = "VisitTypeText", IsRequired = true)]
        public string VisitTypeText { get; set; }

        [DataMember(Name = "VisitTypeId", IsRequired = true)]
        public Guid VisitTypeId { get; set; }

        [DataMember(Name = "No", IsRequired = true)]
        public int No { get; set; }
    }
}
