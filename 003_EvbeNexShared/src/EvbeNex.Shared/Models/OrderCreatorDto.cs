/*
 * Minimal id-and-name pair for whoever created an order, used as ShortOrderDto.Creator and in the
 * MyOrdersDto users list.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderCreatorDto
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }
}
