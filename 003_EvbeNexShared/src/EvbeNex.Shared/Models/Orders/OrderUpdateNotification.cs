/*
 * A batch of order update items together with a count of unread updates. The count is its own
 * field and is not computed from the sequence.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderUpdateNotification : BaseDto
    {
        [DataMember(Name = "OrderUpdates")]
        public IEnumerable<OrderUpdateNotificationItem> OrderUpdates { get; set; }

        [DataMember(Name = "NumberOfUnreadOrderUpdates")]
        public int NumberOfUnreadOrderUpdates { get; set; }
    }
}
