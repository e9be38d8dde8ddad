/*
 * Formats weight values as localized strings, multiplying by ConstVariables.KgToTonRate when the
 * unit is Tan and leaving the value as is for Kg or any other unit. Numbers get comma formatting
 * and a plural postfix from NumberHelper, and unit names come from I18N lookups.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using I18NPortable;

namespace EvbeNex.Core.Helpers
{
    public static class WeightUnitHelper
    {
        const string DEFAULT_DISPLAYING_STOCK_VALUE = "-";

        /// <summary>
        /// Produces the formatted number, a space, the opening bracket and the unit name, then the
        /// plural postfix chosen for the converted value, then the closing bracket, so default
        /// brackets read number, " (", unit text, postfix, ")".
        /// </summary>
        public static string GetWeightValueWithSuffixAndUnit(double weightValue, WeightUnit weightUnit,
                                                             string openingBracket = "(", string closingBracket = ")")
        {
            string unitString;
            switch (weightUnit)
            {
                case WeightUnit.Kg:
                    unitString = $"{NumberHelper.ConvertDoubleToStringWithCommaFormat(weightValue)} {openingBracket}{I18N.Current["Kg"]}";
                    break;

                case WeightUnit.Tan:
                    // Converting before formatting makes both the shown number and the plural
                    // check use the ton figure.
                    weightValue *= ConstVariables.KgToTonRate;
                    unitString = $"{NumberHelper.ConvertDoubleToStringWithCommaFormat(weightValue)} {openingBracket}{I18N.Current["Ton"]}";
                    break;

                default:
                    unitString = $"{NumberHelper.ConvertDoubleToStringWithCommaFormat(weightValue)} {openingBracket}{I18N.Current["Kg"]}";
                    break;
            }
            unitString += NumberHelper.GetPostFixForPluralIfNeeded(weightValue, I18N.Current["PostfixForPlural"]);
            return unitString + closingBracket;
        }

        /// <summary>
        /// Same conversion, but returns only the formatted number with no unit or postfix.
        /// </summary>
        public static string GetWeightValueByWeightUnit(double weightValue, WeightUnit weightUnit)
        {
            switch (weightUnit)
            {
                case WeightUnit.Kg:
                    return NumberHelper.ConvertDoubleToStringWithCommaFormat(weightValue);
                case WeightUnit.Tan:
                    return NumberHelper.ConvertDoubleToStringWithCommaFormat(weightValue * ConstVariables.KgToTonRate);
                default:
                    return NumberHelper.ConvertDoubleToStringWithCommaFormat(weightValue);
            }
        }

        public static string GetStockWeightValueWithSuffixAndUnit(double? packageWeight, int? stockValue, WeightUnit weightUnit)
        {
            string unit; 
            double unitMultipier;
            switch (weightUnit)
            {
                case WeightUnit.Tan:
                    unit = $" ({I18N.Current["Ton"]}";
                    unitMultipier = ConstVariables.KgToTonRate;
                    break;
                default:
                    unit = $" ({I18N.Current["Kg"]}";
                    unitMultipier = 1;
                    break;
            }
            // A missing stock value shows a dash and gets no plural postfix; a missing package
            // weight counts as 0, making the quantity 0.
            if (stockValue == null)
            {
                return "= -" + $"{unit})";
            }

            // Stock 3 with package weight 25 in Kg gives 75, shown as "= ", formatted 75, " (", Kg
            // text, postfix and ")".
            var quantity = stockValue.Value * packageWeight.GetValueOrDefault() * unitMultipier;
            return "= " + NumberHelper.ConvertDoubleToStringWithCommaFormat(quantity) + unit +
                   NumberHelper.GetPostFixForPluralIfNeeded(quantity, I18N.Current["PostfixForPlural"]) +
                   ")";
        }
    }
}
