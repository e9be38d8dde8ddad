/*
 * Shows the bound text or, when it is null or empty, the localized string whose key is the binding
 * parameter.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using I18NPortable;

namespace EvbeNex.Droid.Converters
{
    public class NullToHintValueConverter : MvxValueConverter<string, string>
    {
        public II18N Strings { get { return I18N.Current; } }

        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value))
            {
                // The parameter must be set whenever the value can be empty, because its ToString
                // result is used as the I18N key.
                return Strings[parameter.ToString()];
            }
            return value;
        }
    }
}
