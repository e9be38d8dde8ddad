/*
 * A named subcategory, linked to its parent through CategoryId.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SubCategory : BaseDto
    {
        /// <summary>
        /// Name and CategoryId must be present when the data is deserialized; the Category object
        /// itself may be left out.
        /// </summary>
        [DataMember(IsRequired = true, Name = "Name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "CategoryId")]
        public Guid CategoryId { get; set; }

        [DataMember(Name = "Category")]
        public Category Category { get; set; }
    }
}
