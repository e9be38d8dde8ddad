/*
 * Maps each AppColor value to an Android Color for MvvmCross bindings. The colors are read from
 * ColorHelper's static cache, so ColorHelper.InitColors must have run before the first conversion.
 */
using System;
using System.Globalization;
using Android.Graphics;
using EvbeNex.Core.Enums;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class AppColor2UiColorValueConverter : MvxValueConverter<AppColor, Color>
    {
        protected override Color Convert(AppColor value, Type targetType, object parameter, CultureInfo culture)
        {
            // PlaceHolder is drawn in plain Gray, and any value not listed falls back to DarkGray
            // instead of failing.
            return value switch
            {
                AppColor.LightGray => ColorHelper.LightGray,
                AppColor.DarkGray => ColorHelper.DarkGray,
                AppColor.DarkerGray => ColorHelper.DarkerGray,
                AppColor.PlaceHolder => ColorHelper.Gray,
                AppColor.Green => ColorHelper.Green,
                AppColor.Blue => ColorHelper.Blue,
                AppColor.Red => ColorHelper.Red,
                _ => ColorHelper.DarkGray,
            };
        }
    }
}
