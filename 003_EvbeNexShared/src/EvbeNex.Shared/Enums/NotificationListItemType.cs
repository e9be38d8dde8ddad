/*
 * What a notification in the list is about, such as an order or support.
 */
namespace EvbeNex.Shared.Enums
{
    public enum NotificationListItemType
    {
        Order,
        Support,
        News,
        BusinessInfo,
        EInvoice,
        AccountReceivableTransaction
    }
}
