using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Helpers
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// 1 for January–March … 4 for October–December.
        /// </summary>
        public static int GetCurrentQuarter(DateTime date)
        {
            return (date.Month - 1) / 3 + 1;
        }

        /// <summary>
        /// The days of the dates, once each and in order, as "dd/MM, dd/MM".
        /// </summary>
        public static string GetDistinctAndSortedDateList(IEnumerable<DateTime> dates)
        {
            if (dates == null)
            {
                return string.Empty;
            }

            return string.Join(", ", dates.Select(d => d.Date).Distinct().OrderBy(d => d).Select(d => d.ToString("dd/MM")));
        }

        /// <summary>
        /// Deliveries run Monday to Saturday in both countries.
        /// </summary>
        public static bool IsWorkingDay(DateTime date, Country country)
        {
            return date.DayOfWeek != DayOfWeek.Sunday;
        }
    }
}
