/*
 * Returns true when the bound string is not null, so an empty string also yields true.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class StringToHiddenValueConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }
    }
}
