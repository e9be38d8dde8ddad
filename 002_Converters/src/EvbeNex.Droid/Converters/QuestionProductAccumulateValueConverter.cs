/*
 * Puts a fixed label before the bound product name; a null value yields the label alone, since
 * string concatenation treats null as empty.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class QuestionProductAccumulateValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return "Sản phẩm: " + value;
        }
    }
}
