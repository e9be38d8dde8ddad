using System;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Helpers
{
    public static class OrderHelper
    {
        /// <summary>
        /// Today plus the customer code's days for the requested delivery date, moved on to a working day.
        /// </summary>
        public static DateTime GetEstimatedDeliveryDate(Country country, int addedDays)
        {
            return NextWorkingDay(DateTime.Today.AddDays(addedDays), country);
        }

        /// <summary>
        /// A copied order keeps the gap between the original order's creation and its requested date, counted from today.
        /// </summary>
        public static DateTime GetRequestedDeliveryDateForCopyOrder(DateTime requestedDeliveryDate, DateTime createdTime, Country country)
        {
            var days = Math.Max(0, (requestedDeliveryDate.Date - createdTime.Date).Days);
            return NextWorkingDay(DateTime.Today.AddDays(days), country);
        }

        private static DateTime NextWorkingDay(DateTime date, Country country)
        {
            while (!DateTimeHelper.IsWorkingDay(date, country))
            {
                date = date.AddDays(1);
            }

            return date;
        }
    }
}
