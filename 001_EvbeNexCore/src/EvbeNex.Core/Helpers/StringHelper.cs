using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using I18NPortable;

namespace EvbeNex.Core.Helpers
{
    public static class StringHelper
    {
        private const string Ellipsis = "...";

        /// <summary>
        /// Plain text of an html content: line breaks for br/p/div/li ends, no tags, entities decoded
        /// </summary>
        public static string ConvertHtmlToText(this string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }

            var text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, @"<br\s*/?>|</(p|div|li|h[1-6])>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]+>", string.Empty);
            text = WebUtility.HtmlDecode(text).Replace('\u00A0', ' ');
            text = Regex.Replace(text, @"[ \t\r]+", " ");
            text = Regex.Replace(text, @" *\n[ \n]*", "\n");

            return text.Trim();
        }

        /// <summary>
        /// The text cut to at most maxLength characters, ending with "..." when it was cut
        /// </summary>
        public static string SubStringWithEllipsis(this string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= maxLength)
            {
                return text;
            }

            return text.Substring(0, Math.Max(0, maxLength - Ellipsis.Length)).TrimEnd() + Ellipsis;
        }

        /// <summary>
        /// Count shown beside a status: "(n)", "(0)" when there is none
        /// </summary>
        public static string ConvertToStatusFormat(this int? count)
        {
            return $"({count ?? 0})";
        }

        /// <summary>
        /// "Updated at ..." text of a sales volume, or "not updated yet" when it has no time
        /// </summary>
        public static string CreateUpdatedTimeText(DateTime? updatedTime)
        {
            return updatedTime.HasValue
                ? string.Format(I18N.Current["UpdatedTimeText"], updatedTime.Value.ToString(ConstVariables.DateTimeFormatShort))
                : I18N.Current["NotUpdatedYet"];
        }

        /// <summary>
        /// The text without any white space ("090 123 4567" → "0901234567")
        /// </summary>
        public static string RemoveWhitespace(string text)
        {
            return text == null ? null : new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }
    }
}
