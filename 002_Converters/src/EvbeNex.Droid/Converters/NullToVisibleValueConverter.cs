/*
 * Shows a view only when the bound string is null; any non-null string, even an empty one, sets
 * the view Gone, unlike NullToGoneValueConverter.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class NullToVisibleValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }
    }
}
