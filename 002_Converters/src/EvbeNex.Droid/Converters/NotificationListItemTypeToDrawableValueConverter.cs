/*
 * Maps a nullable notification item type to a drawable resource ID rather than a Drawable, so the
 * binding target must accept an int ID.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Droid.Converters
{
    public class NotificationListItemTypeToDrawableValueConverter : MvxValueConverter<NotificationListItemType?, int>
    {
        protected override int Convert(NotificationListItemType? value, Type targetType, object parameter, CultureInfo culture)
        {
            // Order, Support and News each have their own icon; null, or any other type, falls
            // back to l_gray.
            if (value != null)
            {
                switch (value.Value)
                {
                    case NotificationListItemType.Order:
                        return Resource.Drawable.ic_notification_order;
                    case NotificationListItemType.Support:
                        return Resource.Drawable.ic_notification_support;
                    case NotificationListItemType.News:
                        return Resource.Drawable.ic_notification_news;
                }
            }
            return Resource.Drawable.l_gray;
        }
    }
}
