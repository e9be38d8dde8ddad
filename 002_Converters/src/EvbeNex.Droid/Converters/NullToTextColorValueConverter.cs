/*
 * Colors text by whether it is set: null or empty strings get ColorHelper.Gray, and any other
 * string, whitespace included, gets ColorHelper.DarkerGray.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class NullToTextColorValueConverter : MvxValueConverter<string, Color>
    {
        protected override Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                return ColorHelper.Gray;
            }
            return ColorHelper.DarkerGray;
        }
    }
}
