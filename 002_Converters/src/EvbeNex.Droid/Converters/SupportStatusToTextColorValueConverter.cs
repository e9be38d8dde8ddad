/*
 * Gives support item text DarkGray for a New status and White for any other, in step with the
 * background converter, which puts New on white.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class SupportStatusToTextColorValueConverter : MvxValueConverter<SupportStatus, Color>
    {
        protected override Color Convert(SupportStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == SupportStatus.New)
            {
                return ColorHelper.DarkGray;
            }
            return ColorHelper.White;
        }
    }
}
