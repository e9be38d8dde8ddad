/*
 * Holds the choices a product filter is built from: a name, a brand, three category levels, a
 * favourites-only switch and a brand name, each mapped to a DataMember name.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace EvbeNex.Core.DataModels
{
    public class FilterData
    {
		[DataMember(Name = "Name")]
		public string Name { get; set; }
        
        [DataMember(Name = "BrandId")]
        public Guid BrandId { get; set; }
        
        [DataMember(Name = "CategoryId")]
        public Guid CategoryId { get; set; }
        
        [DataMember(Name = "SubCategoryId")]
        public Guid SubCategoryId { get; set; }
        
        [DataMember(Name = "LowerSubCategoryId")]
        public Guid LowerSubCategoryId { get; set; }
        
        [DataMember(Name = "OnlyFavourited")]
        public bool OnlyFavourited { get; set; }
        
        /// <summary>
        /// Marked IgnoreDataMember, so this flag is left out when the filter is serialized.
        /// </summary>
        [IgnoreDataMember]
        public bool WasReseted { get; set; }

        [DataMember(Name = "BrandName")]
        public string BrandName { get; set; }
    }
}
