/*
 * Records one use of a help tool. It holds optional contact details, an optional product with its
 * quantity, an optional lower sub-category and school size, and a required experiment size, date
 * range and before and after totals.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class HelpToolsStatistic : BaseDto
    {
        [DataMember(Name = "FullName", IsRequired = false)]
        public string FullName { get; set; }

        [DataMember(Name = "PhoneNumber", IsRequired = false)]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "Address", IsRequired = false)]
        public string Address { get; set; }

        /// <summary>
        /// These nullable members stay null when their key is absent, which tells "not given" apart
        /// from zero.
        /// </summary>
        [DataMember(Name = "ProductId", IsRequired = false)]
        public Guid? ProductId { get; set; }

        [DataMember(Name = "ProductQuantity", IsRequired = false)]
        public int? ProductQuantity { get; set; }

        [DataMember(Name = "LowerSubCategoryId", IsRequired = false)]
        public Guid? LowerSubCategoryId { get; set; }

        [DataMember(Name = "SchoolSize", IsRequired = false)]
        public int? SchoolSize { get; set; }

        [DataMember(Name = "ExperimentSize", IsRequired = true)]
        public int ExperimentSize { get; set; }

        [DataMember(Name = "StartDate", IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(Name = "EndDate", IsRequired = true)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// TotalSizeBefore and TotalSizeAfter are independent required integers. Nothing here
        /// derives one from the other or checks that EndDate falls after StartDate.
        /// </summary>
        [DataMember(Name = "TotalSizeBefore", IsRequired = true)]
        public int TotalSizeBefore { get; set; }

        [DataMember(Name = "TotalSizeAfter", IsRequired = true)]
        public int TotalSizeAfter { get; set; }
    }
}
