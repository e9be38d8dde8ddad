/*
 * A product as the server sends it: its descriptive text, brand, lower subcategory, images and
 * favourite flag, with optional lower and upper bounds for ADG, DFI and FCR.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ProductDto : BaseDto
    {
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Description")]
        public string Description { get; set; }

        [DataMember(Name = "Detail")]
        public string Detail { get; set; }

        [DataMember(Name = "Thumb")]
        public string Thumb { get; set; }

        [DataMember(Name = "BrandId")]
        public Guid BrandId { get; set; }

        [DataMember(Name = "LowerSubCategoryId")]
        public Guid LowerSubCategoryId { get; set; }

        /// <summary>
        /// Holds the object for LowerSubCategoryId; nothing marks it as required, so the id can
        /// come without it.
        /// </summary>
        [DataMember(Name = "LowerSubCategory")]
        public LowerSubCategory LowerSubCategory { get; set; }

        [DataMember(Name = "ProductImages")]
        public ICollection<Attachment> ProductImages { get; set; }

        [DataMember(Name = "IsFavourited")]
        public bool IsFavourited { get; set; }

        /// <summary>
        /// Each bound is nullable, so a missing value stays null instead of 0; Min and Max are
        /// separate properties, so either end of a range may be missing.
        /// </summary>
        [DataMember(Name = "MinAdg")]
        public float? MinAdg { get; set; }

        [DataMember(Name = "MaxAdg")]
        public float? MaxAdg { get; set; }

        [DataMember(Name = "MinDfi")]
        public float? MinDfi { get; set; }

        [DataMember(Name = "MaxDfi")]
        public float? MaxDfi { get; set; }

        [DataMember(Name = "MinFcr")]
        public float? MinFcr { get; set; }

        [DataMember(Name = "MaxFcr")]
        public float? MaxFcr { get; set; }
    }
}
