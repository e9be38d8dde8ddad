/*
 * Declares asynchronous order operations, each returning a Task: paged listing by status, creating
 * and editing orders that yield a Guid, and fetching an order with its history and notes. It also
 * covers read-flag queries and updates, and sales order lookups keyed by a string id.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IOrderService
    {
        /// <summary>
        /// Callers may omit creatorId, which then defaults to null.
        /// </summary>
        Task<MyOrdersDto> GetOrdersByRange(int page, OrderStatus orderStatus, Guid? creatorId = null);
        Task<UserOrderInfo> GetLatestUserOrderInfo();
        Task<Guid> CreateOrder(OrderForCreateDto order);
        Task<Guid> EditOrder(OrderForEditDto order);
        Task<OrderResponseDto> GetOrder(Guid orderId);
        Task<List<OrderHistoryDto>> GetOrderHistories(Guid orderId);
        Task<List<NoteDto>> GetOrderNotes(Guid orderId);
        Task<List<NoteDto>> GetSalesOrderNotes(string salesOrderId);
        Task<bool> GetUnreadOnMyOrders();
        Task<bool> UpdateIsReadFlagOnOrder(Guid orderId);
        Task<SalesOrderDto> GetSalesOrderById(string id);
        Task<List<SalesStaffOrderDto>> GetSalesStaffOrders(SalesStaffOrdersFilter filter);
    }
}
