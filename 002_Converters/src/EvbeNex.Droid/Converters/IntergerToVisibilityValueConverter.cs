/*
 * Makes a view Invisible when the bound number is zero and Visible for any other value, negatives
 * included; an Invisible view keeps its layout space.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class IntergerToVisibilityValueConverter : MvxValueConverter<int, ViewStates>
    {
        protected override ViewStates Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == 0)
            {
                return ViewStates.Invisible;
            }

            return ViewStates.Visible;
        }
    }
}
