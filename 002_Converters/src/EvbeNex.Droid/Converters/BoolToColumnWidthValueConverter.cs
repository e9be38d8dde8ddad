/*
 * Chooses a width from a bool: true returns DimensionHelper.NewsMainImageWidth and false returns
 * DimensionHelper.ProductMainImageWidth, both as plain ints.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Converters
{
    public class BoolToColumnWidthValueConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == true)
            {
                return DimensionHelper.NewsMainImageWidth;
            }

            return DimensionHelper.ProductMainImageWidth;
        }
    }
}
