/*
 * Maps a bool menu state to a color: false returns ColorHelper.DarkGray and true returns
 * ColorHelper.Blue.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BoolToMenuColorValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                return ColorHelper.DarkGray;
            }
            return ColorHelper.Blue;
        }
    }
}
