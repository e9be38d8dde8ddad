/*
 * Describes one support request as a data contract on top of BaseDto. It holds the sender and
 * their contact details, an optional location and product, the question and its status, the times
 * of creation, receipt and answer, the answer text, a rating and attached files. The location
 * travels both as a nullable id and as a Location object, and nothing here keeps the two in
 * agreement.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SupportRequest : BaseDto
    {
        [DataMember(Name = "CustomerId")]
        public Guid CustomerId { get; set; }

        [DataMember(Name = "FullName")]
        public string FullName { get; set; }

        [DataMember(Name = "PhoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "Email")]
        public string Email { get; set; }

        [DataMember(Name = "Address")]
        public string Address { get; set; }

        [DataMember(Name = "LocationId")]
        public Guid? LocationId { get; set; }

        [DataMember(Name = "Location")]
        public Location Location { get; set; }

        [DataMember(Name = "ProductId")]
        public Guid? ProductId { get; set; }

        [DataMember(Name = "ProductName")]
        public string ProductName { get; set; }

        [DataMember(Name = "Content")]
        public string Content { get; set; }

        [DataMember(Name = "Status")]
        public SupportStatus Status { get; set; }

        [DataMember(Name = "CreatedTime")]
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// ReceivedTime and AnsweredTime are not nullable, so a request that was never received or
        /// answered holds DateTime.MinValue unless a value is set.
        /// </summary>
        [DataMember(Name = "ReceivedTime")]
        public DateTime ReceivedTime { get; set; }

        [DataMember(Name = "AnsweredTime")]
        public DateTime AnsweredTime { get; set; }

        [DataMember(Name = "AnswerContent")]
        public string AnswerContent { get; set; }

        /// <summary>
        /// Rating has no range check here and is 0 until set.
        /// </summary>
        [DataMember(Name = "Rating")]
        public int Rating { get; set; }

        /// <summary>
        /// The collection has no initializer, so it stays null unless it is assigned or
        /// deserialized.
        /// </summary>
        [DataMember(Name = "RequestAttachments")]
        public ICollection<RequestAttachment> RequestAttachments { get; set; }
    }
}
