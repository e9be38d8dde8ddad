/*
 * Picks the invoice background drawable from an invoice status. after_paid gets its own drawable,
 * while new_issue and every other status share the new_issue drawable.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using EvbeNex.Droid.Helpers;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class EInvoiceStatusToBackgroundValueConverter : MvxValueConverter<EInvoiceStatus, Drawable>
    {
        protected override Drawable Convert(EInvoiceStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case EInvoiceStatus.new_issue:
                    return ContextCompat.GetDrawable(Application.Context, Resource.Drawable.xml_bg_invoice_new_issue);

                case EInvoiceStatus.after_paid:
                    return ContextCompat.GetDrawable(Application.Context, Resource.Drawable.xml_bg_invoice_after_paid);

                // Unlisted statuses fall back to the new_issue look, so the view always receives a
                // drawable rather than null.
                default:
                    return ContextCompat.GetDrawable(Application.Context, Resource.Drawable.xml_bg_invoice_new_issue);
            }
        }
    }
}
