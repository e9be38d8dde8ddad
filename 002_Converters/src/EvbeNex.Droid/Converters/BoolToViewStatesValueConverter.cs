/*
 * Shows a view for true and sets it Gone for false, removing it from the layout;
 * InvertBoolToViewStatesValueConverter gives the reverse.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Android.Views;

namespace EvbeNex.Droid.Converters
{
    public class BoolToViewStatesValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value == false)
            {
                return ViewStates.Gone;
            }

            return ViewStates.Visible;
        }
    }
}
