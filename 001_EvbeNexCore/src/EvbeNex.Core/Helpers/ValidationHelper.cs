/*
 * Checks the user's input fields and returns a ValidationError saying why a value fails, or None.
 * Most checks trim first, then test for blank, then for allowed characters or a regex, then for
 * length, in that order. Address and citizen id accept empty input, while the others report Blank.
 * ValidateByRegex is the shared regex test that the other checks and the account view models call.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Helpers
{
    /// <summary>
    /// Checks of what the user types in
    /// </summary>
    public static class ValidationHelper
    {
        private const string EmailRegex = @"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}$";
        private const int MaxEmailLength = 254;
        private const int MaxNumberLength = 9;
        private const int MaxDecimalNumberLength = 12;
        private static readonly int[] CityzenIdLengths = { 9, 12 };

        public static bool ValidateByRegex(string value, string regex)
        {
            // A null value gives false without calling Regex.IsMatch, which would throw on null
            // input.
            return value != null && Regex.IsMatch(value, regex);
        }

        public static ValidationError ValidateFullName(string fullName)
        {
            if (string.IsNullOrWhiteSpace(fullName))
            {
                return ValidationError.Blank;
            }

            // Only the trimmed length counts, so surrounding spaces don't push a name over
            // MaxFullNameLength.
            return fullName.Trim().Length > ConstVariables.MaxFullNameLength ? ValidationError.Length : ValidationError.None;
        }

        public static ValidationError ValidatePhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
            {
                return ValidationError.Blank;
            }

            // The trimmed number is matched, so leading or trailing spaces never cause
            // NotMatchRegex.
            return ValidateByRegex(phoneNumber.Trim(), ConstVariables.PhoneRegex) ? ValidationError.None : ValidationError.NotMatchRegex;
        }

        /// <summary>
        /// The address may be left empty
        /// </summary>
        public static ValidationError ValidateAddress(string address)
        {
            // Null, empty and whitespace-only addresses all give None; only a trimmed length over
            // MaxAddressLength fails.
            return address != null && address.Trim().Length > ConstVariables.MaxAddressLength ? ValidationError.Length : ValidationError.None;
        }

        public static ValidationError ValidateEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return ValidationError.Blank;
            }

            email = email.Trim();
            // Length is checked before the regex, so an address over 254 characters reports Length
            // even when it is also malformed.
            if (email.Length > MaxEmailLength)
            {
                return ValidationError.Length;
            }

            return ValidateByRegex(email, EmailRegex) ? ValidationError.None : ValidationError.NotMatchRegex;
        }

        /// <summary>
        /// The citizen id (9 or 12 digits) may be left empty
        /// </summary>
        public static ValidationError ValidateCityzenId(string cityzenId)
        {
            if (string.IsNullOrWhiteSpace(cityzenId))
            {
                return ValidationError.None;
            }

            cityzenId = cityzenId.Trim();
            // The character check comes first: input that fails CityzenIdRegex reports Character
            // whatever its length.
            if (!ValidateByRegex(cityzenId, ConstVariables.CityzenIdRegex))
            {
                return ValidationError.Character;
            }

            // Only lengths 9 and 12 pass; an input of 10 characters that matches the regex gives
            // Length.
            return CityzenIdLengths.Contains(cityzenId.Length) ? ValidationError.None : ValidationError.Length;
        }

        /// <summary>
        /// A whole number (of animals)
        /// </summary>
        public static ValidationError ValidateTotalNumber(string totalNumber)
        {
            if (string.IsNullOrWhiteSpace(totalNumber))
            {
                return ValidationError.Blank;
            }

            totalNumber = totalNumber.Trim();
            // Any non-digit, including a sign, a separator or an inner space, gives Character:
            // "12a" and "1 000" both fail.
            if (!totalNumber.All(char.IsDigit))
            {
                return ValidationError.Character;
            }

            // Nine digits at most, so "999999999" passes and "1234567890" gives Length.
            return totalNumber.Length > MaxNumberLength ? ValidationError.Length : ValidationError.None;
        }

        /// <summary>
        /// A positive number that may have decimals (a weight, an amount of feed)
        /// </summary>
        public static ValidationError ValidateTotalProductUsed(string totalProductUsed)
        {
            if (string.IsNullOrWhiteSpace(totalProductUsed))
            {
                return ValidationError.Blank;
            }

            totalProductUsed = totalProductUsed.Trim();
            // AllowDecimalPoint alone rejects a sign, thousands separators and exponents, so "-1"
            // gives Character. The decimal separator comes from the current culture.
            if (!double.TryParse(totalProductUsed, NumberStyles.AllowDecimalPoint, CultureInfo.CurrentCulture, out _))
            {
                return ValidationError.Character;
            }

            // The limit counts characters of the trimmed text, the separator included:
            // "12345678901.5" has 13 and gives Length.
            return totalProductUsed.Length > MaxDecimalNumberLength ? ValidationError.Length : ValidationError.None;
        }

        public static ValidationError ValidateDate(string date)
        {
            // Only presence is checked; the date's format and range are not.
            return string.IsNullOrWhiteSpace(date) ? ValidationError.Blank : ValidationError.None;
        }
    }
}
