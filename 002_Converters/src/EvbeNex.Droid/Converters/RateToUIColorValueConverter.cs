/*
 * Colors a rating: VeryGood is ColorHelper.Green, NeedToImprove is Red, and Good and any other
 * rate are MainBlue. An unrated value therefore shares the Good color, while
 * RateToTextValueConverter labels it RateNone.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using EvbeNex.Core.Enums;
using Android.Graphics;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Converters
{
    public class RateToUIColorValueConverter : MvxValueConverter<Rate, Color>
    {
        protected override Color Convert(Rate value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case Rate.VeryGood:
                    return ColorHelper.Green;

                case Rate.Good:
                    return ColorHelper.MainBlue;

                case Rate.NeedToImprove:
                    return ColorHelper.Red;

                default:
                    return ColorHelper.MainBlue;
            }
        }
    }
}
