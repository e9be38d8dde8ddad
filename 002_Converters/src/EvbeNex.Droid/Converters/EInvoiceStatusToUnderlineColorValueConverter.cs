/*
 * Selects the underline drawable for an invoice overview button. after_paid uses
 * xml_bg_underline_overview_button_after_paid, and new_issue and any unlisted status use
 * xml_bg_underline_overview_button.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class EInvoiceStatusToUnderlineColorValueConverter : MvxValueConverter<EInvoiceStatus, Drawable>
    {
        protected override Drawable Convert(EInvoiceStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case EInvoiceStatus.new_issue:
                    return GetDrawable(Resource.Drawable.xml_bg_underline_overview_button);

                case EInvoiceStatus.after_paid:
                    return GetDrawable(Resource.Drawable.xml_bg_underline_overview_button_after_paid);

                // As in the background and text color converters, an unlisted status is drawn the
                // same way as new_issue.
                default:
                    return GetDrawable(Resource.Drawable.xml_bg_underline_overview_button);
            }
        }

        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
