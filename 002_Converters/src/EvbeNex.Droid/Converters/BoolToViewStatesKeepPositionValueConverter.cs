/*
 * Shows a view for true and makes it Invisible for false, so the hidden view still keeps its space
 * in the layout.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BoolToViewStatesKeepPositionValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == false)
            {
                return ViewStates.Invisible;
            }

            return ViewStates.Visible;
        }
    }
}
