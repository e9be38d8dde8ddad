/*
 * Gives ordered-product rows alternating backgrounds based on their ordinal: odd values get
 * lighter_gray and even values, including 0, get white, so 3 is gray and 4 is white.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class OrderedProductOrdinalToBackgroundColorValueConverter : MvxValueConverter<int, Drawable>
    {
        protected override Drawable Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            // A negative odd ordinal such as -3 also gives gray, because -3 % 2 is -1, which is
            // not 0.
            return value % 2 != 0 ? GetDrawable(Resource.Color.lighter_gray) : GetDrawable(Resource.Color.white);
        }

        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
