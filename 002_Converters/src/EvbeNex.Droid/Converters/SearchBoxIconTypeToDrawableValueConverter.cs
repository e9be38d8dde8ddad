/*
 * Maps the search box icon state to a drawable: Clear gives the cross icon, Tick gives the check
 * icon, and any other value gives null.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using EvbeNex.Core.Enums;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class SearchBoxIconTypeToDrawableValueConverter : MvxValueConverter<SearchBoxIconType, Drawable>
    {
        protected override Drawable Convert(SearchBoxIconType value, Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                SearchBoxIconType.Clear => GetDrawable(Resource.Drawable.ic_cross),
                SearchBoxIconType.Tick => GetDrawable(Resource.Drawable.ic_check),
                _ => default
            };
        }

        /// <summary>
        /// Resolves the drawable through the application context with ContextCompat, so no activity
        /// or view is needed.
        /// </summary>
        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
