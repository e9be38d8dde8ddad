/*
 * Holds the relative urls of the order, sales order and order notification endpoints, each made by
 * putting a route after one shared prefix. The routes without slots take no query values.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for orders, sales orders and order notifications
    /// </summary>
    public class OrderApiConfig
    {
        private const string Base = "api/order/";

        public string GetOrderByRange => Base + "getorderbyrange";
        public string GetLatestOrderInfo => Base + "getlatestorderinfo";
        public string GetOrderById => Base + "getorderbyid?id={0}";
        public string GetOrderHistories => Base + "getorderhistories?orderid={0}";
        public string GetOrderNotes => Base + "getordernotes?orderid={0}";
        /// <summary>
        /// Its slot is named salesorderid, while the order routes above use orderid or id. A caller
        /// must pass a sales order's id here.
        /// </summary>
        public string GetSalesOrderNotes => Base + "getsalesordernotes?salesorderid={0}";
        public string CreateOrder => Base + "createorder";
        public string EditOrder => Base + "editorder";
        public string GetUnreadOnMyOrders => Base + "getunreadonmyorders";
        public string UpdateIsReadFlagOnOrder => Base + "updateisreadflagonorder?orderid={0}";
        public string GetSalesOrderById => Base + "getsalesorderbyid?id={0}";
        public string GetSalesStaffOrders => Base + "getsalesstafforders";
        /// <summary>
        /// Paged by two slots: {0} is the index to start from and {1} is the number of
        /// notifications to return.
        /// </summary>
        public string GetOrderNotificationByRange => Base + "getordernotificationbyrange?from={0}&count={1}";
        public string ReadAllNotification => Base + "readallnotification";
        /// <summary>
        /// One slot, the id of the single notification to mark.
        /// </summary>
        public string ReadOneNotification => Base + "readonenotification?notificationid={0}";
    }
}
