using System.Globalization;
using System.Linq;
using System.Text;

namespace EvbeNex.Shared.Helpers
{
    public static class VietnameseHelper
    {
        /// <summary>
        /// The text without Vietnamese tone marks ("Thức ăn" → "Thuc an"), for searching regardless of them
        /// </summary>
        public static string ToVietnameseNoTones(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var letters = text.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                .ToArray();

            return new string(letters).Normalize(NormalizationForm.FormC).Replace('đ', 'd').Replace('Đ', 'D');
        }
    }
}
