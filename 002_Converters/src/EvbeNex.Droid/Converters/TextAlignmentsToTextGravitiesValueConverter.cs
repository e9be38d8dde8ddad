/*
 * Converts an array of shared text alignments into Android gravity flags, one per element and in
 * the same order.
 */
using Android.Views;
using EvbeNex.Core.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class TextAlignmentsToTextGravitiesValueConverter : MvxValueConverter<TextAlignment[], GravityFlags[]>
    {
        protected override GravityFlags[] Convert(TextAlignment[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Array.ConvertAll throws ArgumentNullException for a null array, and an empty array
            // gives an empty result.
            return Array.ConvertAll(value, GetGravityFlagsFromTextAlignment);
        }

        private GravityFlags GetGravityFlagsFromTextAlignment(TextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case TextAlignment.Center:
                    return GravityFlags.Center;
                case TextAlignment.Left:
                    return GravityFlags.Left;
                case TextAlignment.Right:
                    return GravityFlags.Right;
                // Center, Left and Right map directly, and any other alignment falls back to
                // Center.
                default:
                    return GravityFlags.Center;
            }
        }
    }
}
