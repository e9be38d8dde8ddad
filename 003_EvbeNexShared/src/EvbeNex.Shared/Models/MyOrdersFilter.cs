/*
 * Query filter for listing orders by creator, status and page.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class MyOrdersFilter
    {
        [DataMember(Name = "creatorId")]
        public Guid? CreatorId { get; set; }

        /// <summary>
        /// Non-nullable, so an absent status deserializes to the enum's zero value rather than
        /// null.
        /// </summary>
        [DataMember(Name = "status")]
        public OrderStatus Status { get; set; }

        [DataMember(Name = "page")]
        public int Page { get; set; }
    }
}
