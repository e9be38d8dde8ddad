/*
 * Maps a nullable order update notification type to a drawable resource ID for its icon. The
 * result is an int, so the binding target must accept a resource ID. Most types have an icon of
 * their own, but several share one.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Droid.Converters
{
    public class OrderUpdateTypeToDrawableValueConverter: MvxValueConverter<OrderUpdateNotificationType?, int>
    {
        protected override int Convert(OrderUpdateNotificationType? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                switch (value.Value)
                {
                    case OrderUpdateNotificationType.Received:
                        return Resource.Drawable.ic_receive;
                    case OrderUpdateNotificationType.Success:
                        return Resource.Drawable.ic_success;
                    case OrderUpdateNotificationType.Importing:
                        return Resource.Drawable.ic_importing;
                    case OrderUpdateNotificationType.Imported:
                        return Resource.Drawable.ic_imported;
                    case OrderUpdateNotificationType.Departed:
                        return Resource.Drawable.ic_departed;
                    case OrderUpdateNotificationType.Arrived:
                        return Resource.Drawable.ic_arrived;
                    case OrderUpdateNotificationType.Delivering:
                        return Resource.Drawable.ic_delivering;
                    case OrderUpdateNotificationType.Delivered:
                        return Resource.Drawable.ic_delivered;
                    // GiaoKiemLyMoi and ViewVisitReport reuse the arrived icon, as Cancel does
                    // further down, so four types in all share ic_arrived.
                    case OrderUpdateNotificationType.GiaoKiemLyMoi:
                    case OrderUpdateNotificationType.ViewVisitReport:
                        return Resource.Drawable.ic_arrived;
                    case OrderUpdateNotificationType.Pending:
                        return Resource.Drawable.ic_pending;
                    case OrderUpdateNotificationType.Confirm:
                        return Resource.Drawable.ic_confirm;
                    case OrderUpdateNotificationType.Contract:
                        return Resource.Drawable.ic_contract;
                    case OrderUpdateNotificationType.Cancel:
                        return Resource.Drawable.ic_arrived;
                    // SupportRequest and ViewFile share the support request icon.
                    case OrderUpdateNotificationType.SupportRequest:
                    case OrderUpdateNotificationType.ViewFile:
                        return Resource.Drawable.ic_support_request;
                }
            }
            // A null type, or one not listed in the switch, returns l_gray, so a new enum member
            // shows that resource until a case is added for it.
            return Resource.Drawable.l_gray;
        }
    }
}
