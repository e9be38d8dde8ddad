/*
 * Three settable DateTimes; nothing here keeps SelectedDateTime between From and To.
 */
namespace EvbeNex.Core.Models
{
    using System;

    public class DateTimeRange
    {
        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public DateTime SelectedDateTime { get; set; }
    }
}
