/*
 * Pair of required integer counts, PotentialCusCount and CurrentCusCount, sent together as a
 * single result.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class MyCustomerCount
    {
        [DataMember(Name = "PotentialCusCount", IsRequired = true)]
        public int PotentialCusCount { get; set; }

        [DataMember(Name = "CurrentCusCount", IsRequired = true)]
        public int CurrentCusCount { get; set; }
    }
}
