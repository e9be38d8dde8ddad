/*
 * Holds the conditions of a sales volume query, each serialized under its own name: a year, a
 * begin and end date, a display type, a customer code and a customer. Reset and GetFilterAmount
 * share one default, the whole current calendar year by month with no customer code, so a change
 * to that default has to be made in both. Clone gives a shallow copy, and since every member is a
 * value type or a string, the copy shares nothing that can be changed in place.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums.SalesVolumes;

namespace EvbeNex.Shared.Models.SalesVolumes
{
    [DataContract]
    public class SalesVolumeFilter
    {
        [DataMember(Name = "Year")]
        public int? Year { get; set; }

        [DataMember(Name = "BeginPeriod")]
        public DateTime BeginPeriod { get; set; }

        [DataMember(Name = "EndPeriod")]
        public DateTime EndPeriod { get; set; }

        [DataMember(Name = "DisplayType")]
        public SalesVolumesDisplayType DisplayType { get; set; }

        [DataMember(Name = "CustomerCodeId")]
        public Guid CustomerCodeId { get; set; }

        [DataMember(Name = "CustomerCode")]
        public string CustomerCode { get; set; }

        [DataMember(Name = "CustomerInfoId")]
        public Guid CustomerInfoId { get; set; }

        [DataMember(Name = "CustomerCDNCode")]
        public string CustomerCDNCode { get; set; }

        public SalesVolumeFilter Clone()
        {
            return (SalesVolumeFilter)MemberwiseClone();
        }

        /// <summary>
        /// Back to the whole current year by month over every customer code. The customer (sales staff's choice) stays.
        /// </summary>
        public void Reset()
        {
            Year = DateTime.Today.Year;
            BeginPeriod = new DateTime(DateTime.Today.Year, 1, 1);
            EndPeriod = new DateTime(DateTime.Today.Year, 12, 31);
            DisplayType = SalesVolumesDisplayType.ByMonth;
            CustomerCodeId = Guid.Empty;
            CustomerCode = null;
        }

        /// <summary>
        /// Number of conditions that differ from the reset filter.
        /// </summary>
        public int GetFilterAmount()
        {
            var year = DateTime.Today.Year;
            var amount = 0;
            // Begin and end count as one condition, only their dates are compared, and Year is not
            // counted. A reset filter gives 0, while narrowing the range to one quarter, choosing
            // another display type and setting a customer code gives 3.
            if (BeginPeriod.Date != new DateTime(year, 1, 1) || EndPeriod.Date != new DateTime(year, 12, 31))
            {
                amount++;
            }

            if (DisplayType != SalesVolumesDisplayType.ByMonth)
            {
                amount++;
            }

            if (CustomerCodeId != Guid.Empty)
            {
                amount++;
            }

            return amount;
        }
    }
}
