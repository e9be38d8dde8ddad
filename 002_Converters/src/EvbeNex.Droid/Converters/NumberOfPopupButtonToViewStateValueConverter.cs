/*
 * Shows a popup button only when its ID, taken from the parameter, is at most the enum's integer
 * value.
 */
using Android.Views;
using EvbeNex.Core.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class NumberOfPopupButtonToViewStateValueConverter : MvxValueConverter<NumberOfPopupButton, ViewStates>
    {
        protected override ViewStates Convert(NumberOfPopupButton value, Type targetType, object buttonId, CultureInfo cultureInfo)
        {
            // For example, if the value converts to 1, buttons 0 and 1 are Visible and button 2 is
            // Gone.
            if(System.Convert.ToInt32(buttonId) <= (int)value)
            {
                return ViewStates.Visible;
            }
            return ViewStates.Gone;
        }
    }
}
