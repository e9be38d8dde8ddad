/*
 * Turns the sales-volume display mode into its label by looking up a translation key in I18N's
 * current locale.
 */
using System;
using System.Globalization;
using EvbeNex.Shared.Enums.SalesVolumes;
using I18NPortable;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class DisplayTypeToStringValueConverter : MvxValueConverter<SalesVolumesDisplayType, string>
    {
        protected override string Convert(SalesVolumesDisplayType displayType, Type targetType, object parameter, CultureInfo culture)
        {
            // ByQuarter reads the "Quarterly" key, while ByMonth and every other value read
            // "Monthly", so a new display type shows the monthly label.
            return displayType switch
            {
                SalesVolumesDisplayType.ByMonth => I18N.Current["Monthly"],
                SalesVolumesDisplayType.ByQuarter => I18N.Current["Quarterly"],
                _ => I18N.Current["Monthly"]
            };
        }
    }
}
