/*
 * Hides a view with Gone when the bound string is null or empty and shows it otherwise, so
 * whitespace-only text still counts as content.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class NullToGoneValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return ViewStates.Gone;
            }
            return ViewStates.Visible;
        }
    }
}
