/*
 * Returns ColorHelper.Red when the bound bool is true and ColorHelper.LightGray when it is false,
 * matching BoolToHintColorValueConverter case for case.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BoolToRedOrLightGrayColorValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == false)
            {
                return ColorHelper.LightGray;
            }

            return ColorHelper.Red;
        }
    }
}
