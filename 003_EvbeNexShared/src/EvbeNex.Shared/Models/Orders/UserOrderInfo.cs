/*
 * Wraps the delivery address of a user's orders for serialization.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class UserOrderInfo
    {
        [DataMember(Name = "DeliveryAddress")]
        public DeliveryAddress DeliveryAddress { get; set; }
    }
}
