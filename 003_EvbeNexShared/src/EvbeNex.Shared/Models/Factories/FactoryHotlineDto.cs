/*
 * One captioned hotline number belonging to the factory given by FactoryId; Factory holds two of
 * these as Hotline1 and Hotline2.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class FactoryHotlineDto : BaseDto
    {
        [DataMember(Name = "FactoryId")]
        public Guid FactoryId { get; set; }

        [DataMember(Name = "Caption")]
        public string Caption { get; set; }

        [DataMember(Name = "Hotline")]
        public string Hotline { get; set; }
    }
}
