/*
 * Turns a Rate into its localized label through an I18N key. VeryGood, Good and NeedToImprove each
 * have a key, and any other rate shows RateNone.
 */
using EvbeNex.Core.Enums;
using I18NPortable;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class RateToTextValueConverter : MvxValueConverter<Rate, string>
    {
        /// <summary>
        /// Reads I18N.Current on each access, so a language change applies from the next
        /// conversion.
        /// </summary>
        public II18N Strings { get { return I18N.Current; } }

        protected override string Convert(Rate value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case Rate.VeryGood:
                    return Strings["RateVeryGood"];

                case Rate.Good:
                    return Strings["RateGood"];

                case Rate.NeedToImprove:
                    return Strings["RateNeedToImprove"];

                default:
                    return Strings["RateNone"];
            }
        }
    }
}
