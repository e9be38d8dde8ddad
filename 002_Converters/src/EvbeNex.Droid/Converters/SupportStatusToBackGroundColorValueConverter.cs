/*
 * Chooses a support item's background color from its status: New is ColorHelper.White, Answered is
 * Gray, and every other status, Received among them, falls to LightBlue.
 */
using Android.Graphics;
using EvbeNex.Droid.Helpers;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class SupportStatusToBackGroundColorValueConverter:MvxValueConverter<SupportStatus, Color>
    {
        protected override Color Convert(SupportStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case SupportStatus.New:
                    return ColorHelper.White;
                case SupportStatus.Answered:
                    return ColorHelper.Gray;
                default:
                    return ColorHelper.LightBlue;
            }
        }
    }
}
