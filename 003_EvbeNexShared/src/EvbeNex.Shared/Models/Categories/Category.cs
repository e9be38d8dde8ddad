/*
 * A named category with a required visibility flag, a required icon string and a collection of
 * SubCategory items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Category : BaseDto
    {
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "IsVisible", IsRequired = true)]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Not marked required, so when the key is absent this stays null after deserialization;
        /// check for null before iterating.
        /// </summary>
        [DataMember(Name = "SubCategories")]
        public ICollection<SubCategory> SubCategories { get; set; }

        [DataMember(Name = "Icon", IsRequired = true)]
        public string Icon { get; set; }
    }
}
