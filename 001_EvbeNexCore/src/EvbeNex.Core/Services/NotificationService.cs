/*
 * Reads and acknowledges order-update notifications through endpoints defined in OrderApiConfig.
 * Each method fills an endpoint template with string.Format, calls the shared WebApiHelper and
 * gates the result on CheckResponseStatus before deserializing RawContent. A failed check yields
 * null for the fetch and false for the two mark-as-read calls.
 */
using System;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class NotificationService : BaseService, INotificationService
    {
        private readonly OrderApiConfig _orderConfig;

        public NotificationService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _orderConfig = new OrderApiConfig();
        }

        /// <summary>
        /// "from" and "count" fill the template's first and second placeholders in that order,
        /// giving a window of notifications.
        /// </summary>
        public async Task<OrderUpdateNotification> GetOrderUpdatesNotificationByRange(int from, int count)
        {
            OrderUpdateNotification notification = null;

            var response =
                await ApiHelper.Get(string.Format(_orderConfig.GetOrderNotificationByRange, from, count));

            // The notification stays null unless the status check passes, so callers must handle
            // null.
            if (CheckResponseStatus(response))
            {
                notification = JsonHelper.Deserialize<OrderUpdateNotification>(response.RawContent);
            }

            return notification;
        }

        public async Task<bool> MarkAllOrderUpdatesAsRead()
        {
            // The POST carries no body; the endpoint alone selects what is marked read.
            var response = await ApiHelper.Post(_orderConfig.ReadAllNotification, null);

            return CheckResponseStatus(response) && JsonHelper.Deserialize<bool>(response.RawContent);
        }

        public async Task<bool> MarkOneOrderUpdatesAsRead(Guid notificationId)
        {
            // The Guid is formatted with its default hyphenated form when it fills the template.
            var response =
                await ApiHelper.Post(string.Format(_orderConfig.ReadOneNotification, notificationId), null);

            return CheckResponseStatus(response) && JsonHelper.Deserialize<bool>(response.RawContent);
        }
    }
}
