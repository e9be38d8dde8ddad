/*
 * Picks the small status icon shown for an ERP order. Processing gets the in-progress warning
 * icon, and both delivery states share the in-delivery icon. All four blocked states share the
 * important icon. Delivered and any unlisted status return null, so no drawable is supplied for
 * them.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;

namespace EvbeNex.Droid.Converters
{
    public class ErpOrderStatusToIconDrawableValueConverter : MvxValueConverter<ERPOrderStatus, Drawable>
    {
        protected override Drawable Convert(ERPOrderStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            return value switch
            {
                ERPOrderStatus.Delivered => null,
                ERPOrderStatus.Processing => GetDrawable(Resource.Drawable.ic_in_progress_warning_small),
                ERPOrderStatus.InDelivery => GetDrawable(Resource.Drawable.ic_in_delivery_small),
                ERPOrderStatus.PartiallyInDelivery => GetDrawable(Resource.Drawable.ic_in_delivery_small),
                ERPOrderStatus.Blocked => GetDrawable(Resource.Drawable.ic_important_small),
                ERPOrderStatus.CreditBlocked => GetDrawable(Resource.Drawable.ic_important_small),
                ERPOrderStatus.DeliveryBlocked => GetDrawable(Resource.Drawable.ic_important_small),
                ERPOrderStatus.BillingBlocked => GetDrawable(Resource.Drawable.ic_important_small),
                _ => null
            };
        }

        /// <summary>
        /// Loads the resource through the application context with ContextCompat, so it needs no
        /// activity or view.
        /// </summary>
        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
