/*
 * Hides a view when the bound bool is true and shows it when false; Gone removes the view from the
 * layout instead of leaving its space.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class BoolToGoneValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
