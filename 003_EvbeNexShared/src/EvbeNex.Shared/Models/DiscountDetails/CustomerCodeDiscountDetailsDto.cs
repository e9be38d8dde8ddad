using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    /// <summary>
    /// Discount detail of customer
    /// </summary>
    [DataContract]
    public class CustomerCodeDiscountDetailsDto
    {
        /// <summary>
        /// Customer Code
        /// </summary>
        [DataMember(Name = "CustomerCode")]
        public string CustomerCode { get; set; }

        /// <summary>
        /// Updated Time
        /// </summary>
        [DataMember(Name = "UpdatedTime")]
        public DateTime? UpdatedTime { get; set; }

        /// <summary>
        /// Discount of the month
        /// </summary>
        [DataMember(Name = "MonthDiscount")]
        public double MonthDiscount { get; set; }

        /// <summary>
        /// Discount of the quarter
        /// </summary>
        [DataMember(Name = "QuarterDiscount")]
        public double QuarterDiscount { get; set; }

        /// <summary>
        /// Discount of the year
        /// </summary>
        [DataMember(Name = "YearDiscount")]
        public double YearDiscount { get; set; }
    }
}
