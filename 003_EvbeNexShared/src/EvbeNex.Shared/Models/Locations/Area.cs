/*
 * A named area with active and deleted flags and the list of Factory objects in it; each Factory
 * also refers back to its area through AreaId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Area : BaseDto
    {
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "IsActive")]
        public bool IsActive { get; set; }

        [DataMember(Name = "IsDelete")]
        public bool IsDelete { get; set; }

        [DataMember(Name = "Factories")]
        public List<Factory> Factories { get; set; }
    }
}
