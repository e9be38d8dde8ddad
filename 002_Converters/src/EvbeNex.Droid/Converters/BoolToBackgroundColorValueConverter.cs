/*
 * Maps a bool to a background drawable for bindings: false gives the xml_select_grey color
 * resource and true gives c_blue.
 */
using Android.App;
using Android.Support.V4.Content;
using EvbeNex.Droid.Helpers;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BoolToBackgroundColorValueConverter : MvxValueConverter<bool, Android.Graphics.Drawables.Drawable>
    {
        protected override Android.Graphics.Drawables.Drawable Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                return GetDrawable(Resource.Color.xml_select_grey);
            }

            return GetDrawable(Resource.Color.c_blue);
        }

        private Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            // Both IDs are color resources, which ContextCompat loads with the application context
            // and returns as drawables.
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
