/*
 * Formats prices as text with a currency suffix chosen by country.
 */
using System.Globalization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Helpers
{
    public static class CurrencyHelper
    {
        /// <summary>
        /// VN: "1.250.000 đ" (dong, no decimals); CAM: "1,250.50 $".
        /// </summary>
        public static string GetPriceStringWithSuffix(double price, Country country)
        {
            switch (country)
            {
                case Country.CAM:
                    return price.ToString("#,##0.00", CultureInfo.InvariantCulture) + " $";
                default:
                    // Any country but CAM takes this branch: the invariant format "#,##0" rounds
                    // to a whole number and groups digits with commas, which then become dots; for
                    // example 1250000.4 gives "1.250.000 đ".
                    return price.ToString("#,##0", CultureInfo.InvariantCulture).Replace(',', '.') + " đ";
            }
        }

        public static string GetPriceStringForUnitPrice(double? unitPrice, Country country)
        {
            // A null price gives an empty string, not a suffix alone.
            return unitPrice.HasValue ? GetPriceStringWithSuffix(unitPrice.Value, country) : string.Empty;
        }
    }
}
