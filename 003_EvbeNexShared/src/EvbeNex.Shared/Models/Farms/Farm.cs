/*
 * A farm record with a required name and an optional address, size, coordinates and type.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Farm : BaseDto
    {
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "Address", IsRequired = false)]
        public string Address { get; set; }

        /// <summary>
        /// Size, Lat and Lon are kept as strings rather than numbers, so the serializer does not
        /// check that they hold numeric text.
        /// </summary>
        [DataMember(Name = "Size", IsRequired = false)]
        public string Size { get; set; }

        [DataMember(Name = "Lat", IsRequired = false)]
        public string Lat { get; set; }

        [DataMember(Name = "Lon", IsRequired = false)]
        public string Lon { get; set; }

        [DataMember(Name = "Type", IsRequired = false)]
        public string Type { get; set; }
    }
}
