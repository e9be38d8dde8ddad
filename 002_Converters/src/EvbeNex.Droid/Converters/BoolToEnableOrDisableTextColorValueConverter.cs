/*
 * Turns a bool into a text color: true gives ColorHelper.DarkerGray and false the paler LightGray,
 * both from the cache that ColorHelper.InitColors fills.
 */
using System;
using System.Globalization;
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class BoolToEnableOrDisableTextColorValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ColorHelper.DarkerGray : ColorHelper.LightGray;
        }
    }
}
