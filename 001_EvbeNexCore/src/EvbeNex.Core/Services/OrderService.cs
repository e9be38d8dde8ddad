/*
 * Wraps the order endpoints of OrderApiConfig: listing, fetching, creating and editing orders,
 * plus read flags, notes, histories and sales orders. Each method either formats an id into a URL
 * template or serializes a DTO to a JSON body, sends it through WebApiHelper, and deserializes
 * RawContent only when the response passes its checks. Most methods gate on PreHandleResponse
 * followed by response.Success, while GetSalesOrderById uses CheckResponseStatus instead. Failure
 * values differ by method: null for single objects and most lists, Guid.Empty for create and edit,
 * false for boolean calls, and an empty list for sales staff orders.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class OrderService : BaseService, IOrderService
    {
        private readonly OrderApiConfig _config;

        public OrderService(IDataModel dataModel, WebApiHelper apiHelper)
            : base(dataModel, apiHelper)
        {
            _config = new OrderApiConfig();
        }

        /// <summary>
        /// Passing a null creatorId leaves CreatorId null in the filter; page and status are always
        /// set.
        /// </summary>
        public async Task<MyOrdersDto> GetOrdersByRange(int page, OrderStatus orderStatus, Guid? creatorId = null)
        {
            // The filter is sent as a UTF-8 JSON POST body rather than in the URL, unlike the GET
            // lookups below.
            var json =
                new StringContent(
                    JsonHelper.Serialize(new MyOrdersFilter { CreatorId = creatorId, Status = orderStatus, Page = page }),
                    Encoding.UTF8, "application/json");

            var response = await ApiHelper.Post(_config.GetOrderByRange, json);

            // PreHandleResponse runs first; Success is read only when it returns true, and null is
            // returned otherwise.
            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<MyOrdersDto>(response.RawContent);
            }

            return null;
        }

        public async Task<UserOrderInfo> GetLatestUserOrderInfo()
        {
            UserOrderInfo info = null;

            var response = await ApiHelper.Get(_config.GetLatestOrderInfo);

            if (PreHandleResponse(response) && response.Success)
            {
                info = JsonHelper.Deserialize<UserOrderInfo>(response.RawContent);
            }

            return info;
        }

        public async Task<OrderResponseDto> GetOrder(Guid orderId)
        {
            // The order id is substituted into the URL template; a non-matching response returns
            // null rather than throwing.
            var response = await ApiHelper.Get(string.Format(_config.GetOrderById, orderId));

            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<OrderResponseDto>(response.RawContent);
            }

            return null;
        }

        public async Task<System.Collections.Generic.List<OrderHistoryDto>> GetOrderHistories(Guid orderId)
        {
            // Histories and notes return null, not an empty list, on failure, so callers must tell
            // "no data" from "none".
            var response = await ApiHelper.Get(string.Format(_config.GetOrderHistories, orderId));

            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<System.Collections.Generic.List<OrderHistoryDto>>(response.RawContent);
            }

            return null;
        }

        public async Task<System.Collections.Generic.List<NoteDto>> GetOrderNotes(Guid orderId)
        {
            var response = await ApiHelper.Get(string.Format(_config.GetOrderNotes, orderId));

            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<System.Collections.Generic.List<NoteDto>>(response.RawContent);
            }

            return null;
        }

        public async Task<System.Collections.Generic.List<NoteDto>> GetSalesOrderNotes(string salesOrderId)
        {
            // The sales order id is a string, not a Guid, and is inserted into the template
            // exactly as given.
            var response = await ApiHelper.Get(string.Format(_config.GetSalesOrderNotes, salesOrderId));

            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<System.Collections.Generic.List<NoteDto>>(response.RawContent);
            }

            return null;
        }

        public async Task<Guid> CreateOrder(OrderForCreateDto order)
        {
            // Guid.Empty is the failure marker; callers see it whenever either check fails.
            Guid orderId = Guid.Empty;

            var json = new StringContent(JsonHelper.Serialize(order), Encoding.UTF8, "application/json");

            var response = await ApiHelper.Post(_config.CreateOrder, json);

            if (PreHandleResponse(response) && response.Success)
            {
                // The server body is expected to be the new order's id as JSON.
                orderId = JsonHelper.Deserialize<Guid>(response.RawContent);
            }

            return orderId;
        }

        public async Task<Guid> EditOrder(OrderForEditDto order)
        {
            Guid orderId = Guid.Empty;

            var json = new StringContent(JsonHelper.Serialize(order), Encoding.UTF8, "application/json");

            // string.Format is called without arguments here, so the template is used as is.
            var response = await ApiHelper.Post(string.Format(_config.EditOrder), json);

            if (PreHandleResponse(response) && response.Success)
            {
                // Edit returns an id the same way as create, with Guid.Empty on failure.
                orderId = JsonHelper.Deserialize<Guid>(response.RawContent);
            }

            return orderId;
        }

        public async Task<bool> GetUnreadOnMyOrders()
        {
            var response =
                await ApiHelper.Get(
                    string.Format(_config.GetUnreadOnMyOrders));

            // Short-circuiting means false covers both a failed request and a server answer of
            // false.
            return PreHandleResponse(response) && response.Success && JsonHelper.Deserialize<bool>(response.RawContent);
        }

        public async Task<bool> UpdateIsReadFlagOnOrder(Guid orderId)
        {
            // The POST carries no body; the order id in the URL selects the order to flag.
            var response = await ApiHelper.Post(string.Format(_config.UpdateIsReadFlagOnOrder, orderId), null);

            return PreHandleResponse(response) && response.Success && JsonHelper.Deserialize<bool>(response.RawContent);
        }

        public async Task<SalesOrderDto> GetSalesOrderById(string id)
        {
            SalesOrderDto salesOrderDto = null;

            var response = await ApiHelper.Get(string.Format(_config.GetSalesOrderById, id));

            // This lookup gates on CheckResponseStatus instead of the PreHandleResponse and
            // Success pair used elsewhere.
            if (CheckResponseStatus(response))
            {
                salesOrderDto = JsonHelper.Deserialize<SalesOrderDto>(response.RawContent);
            }

            return salesOrderDto;
        }

        public async Task<System.Collections.Generic.List<SalesStaffOrderDto>> GetSalesStaffOrders(
            SalesStaffOrdersFilter filter)
        {
            var json = new StringContent(JsonHelper.Serialize(filter), Encoding.UTF8,
                "application/json");

            var response = await ApiHelper.Post(_config.GetSalesStaffOrders, json);

            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<System.Collections.Generic.List<SalesStaffOrderDto>>(response.RawContent);
            }

            // Unlike the other list methods, failure yields an empty list, so callers can iterate
            // without a null check.
            return new System.Collections.Generic.List<SalesStaffOrderDto>();
        }
    }
}
