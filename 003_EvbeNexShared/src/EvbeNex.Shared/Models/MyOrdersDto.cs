/*
 * Response shape for an orders list: short order summaries plus the list of order creators, keyed
 * lowercase on the wire.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class MyOrdersDto
    {
        [DataMember(Name = "orders")]
        public List<ShortOrderDto> Orders { get; set; }

        [DataMember(Name = "users")]
        public List<OrderCreatorDto> AllUsers { get; set; }
    }
}
