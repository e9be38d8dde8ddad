/*
 * Picks a popup button's background from the number of buttons and from the button ID passed as
 * the binding parameter.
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
    public class NumberOfPopupButtonToBackgroundValueConverter : MvxValueConverter<NumberOfPopupButton, Drawable>
    {
        protected override Drawable Convert(NumberOfPopupButton value, Type targetType, object buttonId, CultureInfo cultureInfo)
        {
            // Convert.ToInt32 accepts a number or a numeric string, and a null parameter becomes
            // 0.
            var id = System.Convert.ToInt32(buttonId);
            switch (id)
            {
                case 0://cancel button
                    // The cancel button is blue when it is the only button and grey when an OK
                    // button sits beside it. IDs other than 0 and 1 get the blue corner
                    // background.
                    return value == NumberOfPopupButton.One ? GetDrawable(Resource.Drawable.xml_bg_button_blue) : GetDrawable(Resource.Drawable.xml_bg_highlight_corner_grey_small);

                case 1://ok button
                    return GetDrawable(Resource.Drawable.xml_bg_button_high_light_bright);

                default:
                    return GetDrawable(Resource.Drawable.xml_bg_highlight_corner_blue_small);
            }

        }

        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
