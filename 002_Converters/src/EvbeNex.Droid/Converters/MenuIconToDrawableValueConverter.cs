/*
 * Maps a menu icon enum to a drawable: Share and Calendar load their icon drawables through
 * ContextCompat.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using EvbeNex.Core.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class MenuIconToDrawableValueConverter : MvxValueConverter<MenuIcon, Drawable>
    {
        protected override Drawable Convert(MenuIcon value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case MenuIcon.Share:
                    return GetDrawable(Resource.Drawable.xml_icon_share);

                case MenuIcon.Calendar:
                    return GetDrawable(Resource.Drawable.xml_icon_calendar);

                default:
                    // Any other icon returns null, which leaves the bound view with no drawable
                    // rather than a placeholder.
                    return null;
            }
        }

        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
