/*
 * Visit as returned to clients, with all Visit members plus customer codes and name, FullName,
 * visit type and reason texts, creation time, feedback details and SaleManagerId. Visit also
 * carries [DataContract], so its members are serialized together with these.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class VisitResponse : Visit
    {
        [DataMember(Name = "CustomerCode", IsRequired = true)]
        public string CustomerCode { get; set; }

        [DataMember(Name = "PotentialCode", IsRequired = false)]
        public string PotentialCode { get; set; }

        [DataMember(Name = "CustomerName", IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(Name = "FullName", IsRequired = true)]
        public string FullName { get; set; }

        [DataMember(Name = "VisitTypeText", IsRequired = true)]
        public string VisitTypeText { get; set; }

        [DataMember(Name = "VisitReasonText", IsRequired = true)]
        public string VisitReasonText { get; set; }

        [DataMember(Name = "CreatedTime", IsRequired = true)]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "FeedbackContent", IsRequired = false)]
        public string FeedbackContent { get; set; }

        [DataMember(Name = "FeedbackBy", IsRequired = false)]
        public string FeedbackBy { get; set; }

        /// <summary>
        /// A non-nullable DateTime although marked optional, so when unset it holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember(Name = "FeedbackTime", IsRequired = false)]
        public DateTime FeedbackTime { get; set; }

        /// <summary>
        /// Separate from the inherited SalesManId; the two members have different names on the
        /// wire.
        /// </summary>
        [DataMember(Name = "SaleManagerId", IsRequired = false)]
        public Guid SaleManagerId { get; set; }
    }
}
