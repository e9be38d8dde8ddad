/*
 * Maps a brand name to a color without regard to case by lower-casing it first with the current
 * culture. Each of the three listed names has its own ColorHelper color, and any other name gets
 * DarkGray.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BrandToUIColorValueConverter : MvxValueConverter<string, Color>
    {
        protected override Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value cannot be lower-cased, so the binding must supply a string.
            value = value.ToLower();
            switch (value)
            {
                case "evbenex":
                    return ColorHelper.Green;

                case "windmill":
                    return ColorHelper.Windmill;

                case "koudijs":
                    return ColorHelper.Koudijs;

                default:
                    return ColorHelper.DarkGray;
            }
        }
    }
}
