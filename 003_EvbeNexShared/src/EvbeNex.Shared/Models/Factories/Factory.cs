/*
 * A factory in an area, with an optional price type and two hotline entries. Unlike most DTOs
 * here, its wire keys are camelCase (id, areaId, hotLine1) and it does not derive from BaseDto.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Factory
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "areaId")]
        public Guid AreaId { get; set; }

        [DataMember(Name = "priceTypeId")]
        public Guid? PriceTypeId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "serie")]
        public string Serie { get; set; }

        [DataMember(Name = "hotLine1")]
        public FactoryHotlineDto Hotline1 { get; set; }

        [DataMember(Name = "hotLine2")]
        public FactoryHotlineDto Hotline2 { get; set; }
    }
}
