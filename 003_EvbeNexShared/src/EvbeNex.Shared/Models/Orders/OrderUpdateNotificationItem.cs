/*
 * One order-update notification as the server sends it: what kind of update it is, its text and
 * time, whether it was read, and a string that points at the order or quote it concerns.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderUpdateNotificationItem : BaseDto
    {
        /// <summary>
        /// The property and its serialized name both read OrderUpdatesNotificationType, unlike the
        /// name of its type, so renaming either one changes the data it matches.
        /// </summary>
        [DataMember(Name = "OrderUpdatesNotificationType")]
        public OrderUpdateNotificationType OrderUpdatesNotificationType { get; set; }

        [DataMember(Name = "Title")]
        public string Title { get; set; }

        [DataMember(Name = "Content")]
        public string Content { get; set; }

        [DataMember(Name = "CreatedDate")]
        public DateTime CreatedDate { get; set; }

        [DataMember(Name = "IsRead")]
        public bool IsRead { get; set; }

        /// <summary>
        /// The id of the order, or of the quote, the update is about.
        /// </summary>
        [DataMember(Name = "TargetString")]
        public string TargetString { get; set; }
    }
}
