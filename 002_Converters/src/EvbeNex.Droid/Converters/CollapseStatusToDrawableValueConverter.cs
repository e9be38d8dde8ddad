/*
 * Picks an arrow icon from a collapse flag: true loads xml_icon_arrow_double_down and false loads
 * xml_icon_arrow_single_down, both through ContextCompat with the application context.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class CollapseStatusToDrawableValueConverter : MvxValueConverter<bool, Drawable>
    {
        protected override Drawable Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return ContextCompat.GetDrawable(Application.Context, value ? Resource.Drawable.xml_icon_arrow_double_down : Resource.Drawable.xml_icon_arrow_single_down);
        }
    }
}
