/*
 * Pages order-update notifications by from and count, and marks either all of them or one by id as
 * read, each yielding a bool.
 */
using EvbeNex.Shared.Models;
using System;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface INotificationService
    {
        Task<OrderUpdateNotification> GetOrderUpdatesNotificationByRange(int from, int count);
        Task<bool> MarkAllOrderUpdatesAsRead();
        Task<bool> MarkOneOrderUpdatesAsRead(Guid notificationId);
    }
}
