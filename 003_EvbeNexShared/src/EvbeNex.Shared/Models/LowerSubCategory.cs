/*
 * A category level below SubCategory, linked by SubCategoryId and optionally carrying its parent
 * and its products.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class LowerSubCategory : BaseDto
    {
        [DataMember(IsRequired = true, Name = "Name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "SubCategoryId")]
        public Guid SubCategoryId { get; set; }

        [DataMember(IsRequired = true, Name = "IsVisible")]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Parent navigation for SubCategoryId; it is not required, so it can be null while the id
        /// is set.
        /// </summary>
        [DataMember(Name = "SubCategory")]
        public virtual SubCategory SubCategory { get; set; }

        [DataMember(Name = "Products")]
        public ICollection<ProductDto> Products { get; set; }
    }
}
