/*
 * Picks the localized label for a popup button from the button count and the button ID parameter.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using EvbeNex.Core.Enums;
using I18NPortable;

namespace EvbeNex.Droid.Converters
{
    public class NumberOfPopupButtonToTextValueConverter : MvxValueConverter<NumberOfPopupButton, string>
    {
        protected override string Convert(NumberOfPopupButton value, Type targetType, object buttonId, CultureInfo cultureInfo)
        {
            var id = System.Convert.ToInt32(buttonId);
            switch (id)
            {
                case 0: //cancel button
                    // A lone cancel button reads Close. Beside an OK button it reads CancelButton,
                    // and unknown IDs also get CancelButton.
                    return value == NumberOfPopupButton.One ? I18N.Current["Close"] : I18N.Current["CancelButton"];

                case 1://ok button
                    return I18N.Current["OkButton"];

                default:
                    return I18N.Current["CancelButton"];
            }
        }
    }
}
