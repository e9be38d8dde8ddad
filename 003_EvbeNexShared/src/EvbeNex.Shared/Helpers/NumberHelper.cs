/*
 * Formats numbers with comma grouping and picks plural suffixes.
 */
using System.Globalization;

namespace EvbeNex.Shared.Helpers
{
    public static class NumberHelper
    {
        /// <summary>
        /// 1234567.891 => "1,234,567.89"
        /// </summary>
        public static string ConvertDoubleToStringWithCommaFormat(this double value)
        {
            return value.ToString("#,##0.##", CultureInfo.InvariantCulture);
        }

        public static string GetPostFixForPluralIfNeeded(this double value, string postfix)
        {
            // Only values above 1 get the postfix: 0.5 and 1 get none, and 2 gets it.
            return value > 1 ? postfix : string.Empty;
        }
    }
}
