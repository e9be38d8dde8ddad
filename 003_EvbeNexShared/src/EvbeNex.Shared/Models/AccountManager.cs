/*
 * Pairs an account's Guid with its manager's Guid, serialized under the keys AccountId and
 * ManagerId.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class AccountManager
    {
        [DataMember(Name = "AccountId")]
        public Guid AccountId { get; set; }

        [DataMember(Name = "ManagerId")]
        public Guid ManagerId { get; set; }
    }
}
