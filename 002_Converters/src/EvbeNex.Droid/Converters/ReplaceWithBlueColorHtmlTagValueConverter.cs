/*
 * Rewrites a message so that text between '<' and '>' shows in ColorHelper.MainBlue as Android
 * HTML, and newlines become line breaks. For example, "Tap <here>\nnow" becomes "Tap <font
 * color=\"#RRGGBB\">here</font><br>now".
 */
using System;
using System.Globalization;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class ReplaceWithBlueColorHtmlTagValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // '<' becomes a '$' placeholder first because the inserted font tag ends with '>',
            // which the next replacement would otherwise turn into "</font>".
            var message = value.Replace('<', '$');
            message = message.Replace('>'.ToString(), "</font>");

            var colorHex = string.Format("<font color=\"{0}\">", ColorHelper.ToHexString(ColorHelper.MainBlue));
            message = message.Replace("$", colorHex);

            message = message.Replace("\n", "<br>");

            return message;
        }
    }
}
