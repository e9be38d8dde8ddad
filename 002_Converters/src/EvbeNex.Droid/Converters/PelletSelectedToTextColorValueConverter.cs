/*
 * Colors toggle text by selection: true reads the c_blue color resource and false reads c_gray,
 * and the packed color int from ContextCompat.GetColor is wrapped in an Android Color.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class PelletSelectedToTextColorValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return new Color(ContextCompat.GetColor(Application.Context, value ? Resource.Color.c_blue : Resource.Color.c_gray));
        }
    }
}
