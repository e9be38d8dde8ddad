/*
 * Chooses the selected or deselected background for one side of a two-part pellet toggle.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class PelletSelectedToBackgroundValueConverter : MvxValueConverter<bool, Drawable>
    {
        protected override Drawable Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is cast to string, so it must be a string or null. "Pellet" selects
            // the left-hand pair, and any other value, null included, selects the right-hand pair.
            string type = (string)parameter;
            if (type == "Pellet")
            {
                return ContextCompat.GetDrawable(Application.Context, value ? Resource.Drawable.xml_pellet_left_select : Resource.Drawable.xml_pellet_left_deselect);
            }
            return ContextCompat.GetDrawable(Application.Context, value ? Resource.Drawable.xml_pellet_right_select : Resource.Drawable.xml_pellet_right_deselect);
        }
    }
}
