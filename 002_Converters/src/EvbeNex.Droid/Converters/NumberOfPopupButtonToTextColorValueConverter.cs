/*
 * Picks a popup button's text color from the button count and the button ID parameter. A lone
 * cancel button is White to sit on its blue background, a cancel beside OK is DarkerGray, OK is
 * White, and other IDs are Black.
 */
using Android.Graphics;
using EvbeNex.Core.Enums;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class NumberOfPopupButtonToTextColorValueConverter : MvxValueConverter<NumberOfPopupButton, Color>
    {
        protected override Color Convert(NumberOfPopupButton value, Type targetType, object buttonId, CultureInfo culture)
        {
            var id = System.Convert.ToInt32(buttonId);
            switch (id)
            {
                case 0: //cancel button
                    return value == NumberOfPopupButton.One ? ColorHelper.White : ColorHelper.DarkerGray;

                case 1://ok button
                    return ColorHelper.White;

                default:
                    return ColorHelper.Black;
            }
        }
    }
}
