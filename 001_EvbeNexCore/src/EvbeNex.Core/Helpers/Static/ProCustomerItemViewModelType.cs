/*
 * String constants naming view-model types for pro-customer list items. Each value is its field
 * name with ViewModel appended. The two fields whose names already end in View append only Model.
 */
namespace EvbeNex.Core.Helpers.Static
{
    public static class ProCustomerItemViewModelType
    {
        public const string CurrentAccountReceivableItem = "CurrentAccountReceivableItemViewModel";
        public const string SalesVolumeItemView = "SalesVolumeItemViewModel";
        public const string CustomerCodeDiscountItemView = "CustomerCodeDiscountItemViewModel";
        public const string NotificationHeaderItem = "NotificationHeaderItemViewModel";
        public const string NotificationListItem = "NotificationListItemViewModel";
        public const string OrderUpdatesNotificationItem = "OrderUpdatesNotificationItemViewModel";
    }
}
