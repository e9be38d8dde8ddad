/*
 * Gives invoice text a color by status: after_paid is ColorHelper.Red, while new_issue and any
 * other status are ColorHelper.MainBlue. This matches the background converter, which also treats
 * unlisted statuses as new_issue.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V4.Content;
using EvbeNex.Droid.Helpers;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class EInvoiceStatusToTextColorValueConverter : MvxValueConverter<EInvoiceStatus, Color>
    {
        protected override Color Convert(EInvoiceStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case EInvoiceStatus.new_issue:
                    return ColorHelper.MainBlue;

                case EInvoiceStatus.after_paid:
                    return ColorHelper.Red;

                default:
                    return ColorHelper.MainBlue;
            }
        }
    }
}
