/*
 * Formats a DateTime as two-digit day and month, so day 5 of month 3 gives "05/03"; the culture
 * argument passed in is not used.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class DateTimeToDateAndMonthStringValueConverter : MvxValueConverter<DateTime, string>
    {
        protected override string Convert(DateTime dateTime, Type targetType, object parameter, CultureInfo culture)
        {
            return dateTime.ToString("dd/MM");
        }
    }
}
