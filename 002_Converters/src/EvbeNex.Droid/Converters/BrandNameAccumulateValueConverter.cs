/*
 * Upper-cases a brand name and puts a fixed product prefix before three listed names; any other
 * name comes back upper-cased only.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BrandNameAccumulateValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must not be null, and ToUpper uses the current culture.
            value = value.ToUpper();
            switch (value)
            {
                case "EVBENEX":
                case "WINDMILL":
                case "KOUDIJS":
                    return "SẢN PHẨM " + value;
            }
            return value;
        }
    }
}
