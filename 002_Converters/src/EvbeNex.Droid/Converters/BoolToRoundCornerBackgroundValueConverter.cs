/*
 * Switches a view between two rounded drawables by a bool: false loads xml_bg_menu_untouch and
 * true loads xml_bg_button_blue.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BoolToRoundCornerBackgroundValueConverter : MvxValueConverter<bool, Drawable>
    {
        protected override Drawable Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                return GetDrawable(Resource.Drawable.xml_bg_menu_untouch);
            }

            return GetDrawable(Resource.Drawable.xml_bg_button_blue);
        }

        private Drawable GetDrawable(int id)
        {
            // Each call loads a new drawable through ContextCompat with the application context.
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
