/*
 * Maps a bool to a color, returning ColorHelper.MainBlue for false and ColorHelper.DarkGray for
 * true.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Android.Graphics;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Converters
{
    public class BoolToChangeColorValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == false)
            {
                return ColorHelper.MainBlue;
            }
            return ColorHelper.DarkGray;
        }
    }
}
