/*
 * Carries the overall quantity of a SalesVolumeDetails result with an update time that may be
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class SalesVolumeTotal
    {
        [DataMember(Name = "Quantity")]
        public double Quantity { get; set; }

        [DataMember(Name = "UpdatedTime")]
        public DateTime? UpdatedTime { get; set; }
    }
}
