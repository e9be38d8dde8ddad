/*
 * Hides a counter view, keeping its space, when its text is null, whitespace or exactly "0".
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class StringNumberToViewStateValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the literal "0" counts as zero, so "00" or " 0" stay Visible.
            if (string.IsNullOrWhiteSpace(value) || value == "0")
            {
                return ViewStates.Invisible;
            }
            return ViewStates.Visible;
        }
    }
}
