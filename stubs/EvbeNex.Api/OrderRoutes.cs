// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// OrderApiConfig: orders (create, edit, lists, details, histories, notes, read flags), ERP sales orders, order notifications;
    /// maps the factories, customer codes and delivery addresses too, which the orders refer to (all from Seed/Orders.json)
    /// </summary>
    public static class OrderRoutes
    {
        private const int PageSize = 10;

        public static void Map(WebApplication app, Store store)
        {
            var data = Store.LoadSeed<OrderData>("Orders");
            var productCodes = Store.LoadSeed<ProductCodesData>("ProductCodes");
            data.ProductCodes = productCodes.ProductCodes.Select(x => x.Dto).ToList();
            data.PricingStrategies = productCodes.PricingStrategies;
            var config = new OrderApiConfig();
            data.UserNames = store.Users.ToDictionary(x => x.User.Id, x => x.User.FullName);
            data.ShiftDates(DateTime.Today - data.SeedDate.Date);

            CustomerCodeRoutes.Map(app, store, data.CustomerCodes);
            FactoryRoutes.Map(app, store, data.Factories, data.CustomerCodes);
            ShippingAddressRoutes.Map(app, store, data.Addresses);

            app.MapApi("POST", config.GetOrderByRange, true, store, request => Locked(store, () => MyOrders(data, request.User, request.Body<MyOrdersFilter>())));
            app.MapApi("GET", config.GetLatestOrderInfo, true, store, request => Locked(store, () => LatestOrderInfo(data, request.User)));
            app.MapApi("GET", config.GetOrderById, true, store, request => Locked(store, () => OrderOf(data, request, x => ApiRoute.Json(ResponseOf(data, x)))));
            app.MapApi("GET", config.GetOrderHistories, true, store, request => Locked(store, () => OrderOf(data, request, x => ApiRoute.Json(x.Histories))));
            app.MapApi("GET", config.GetOrderNotes, true, store, request => Locked(store, () => OrderOf(data, request, x => ApiRoute.Json(x.Notes))));
            // only the order's own customer (the owner of its customer code) reading it marks it read
            app.MapApi("POST", config.UpdateIsReadFlagOnOrder, true, store, request => Locked(store, () => OrderOf(data, request, x => ApiRoute.Json(x.IsRead |= CodeOf(data, x.Dto.CustomerCodeId)?.IsOwner(request.User) == true))));
            app.MapApi("GET", config.GetUnreadOnMyOrders, true, store, request => Locked(store, () => ApiRoute.Json(data.Orders.Any(x => IsMine(data, x, request.User) && !x.IsRead))));
            app.MapApi("POST", config.CreateOrder, true, store, request => Locked(store, () => Save(data, request.User, request.Body<OrderResponseDto>(), false)));
            app.MapApi("POST", config.EditOrder, true, store, request => Locked(store, () => Save(data, request.User, request.Body<OrderResponseDto>(), true)));
            app.MapApi("GET", config.GetSalesOrderById, true, store, request => Locked(store, () => SalesOrderOf(data, request, x => ApiRoute.Json(x.Dto))));
            app.MapApi("GET", config.GetSalesOrderNotes, true, store, request => Locked(store, () => SalesOrderOf(data, request, x => ApiRoute.Json(x.Notes))));
            app.MapApi("POST", config.GetSalesStaffOrders, true, store, request => Locked(store, () => SalesStaffOrders(data, request.User, request.Body<SalesStaffOrdersFilter>())));
            app.MapApi("GET", config.GetOrderNotificationByRange, true, store, request => Locked(store, () => Notifications(data, request)));
            app.MapApi("POST", config.ReadAllNotification, true, store, request => Locked(store, () =>
            {
                data.Notifications.Where(x => x.UserId == request.User.User.Id).ToList().ForEach(x => x.Item.IsRead = true);
                return ApiRoute.Json(true);
            }));
            app.MapApi("POST", config.ReadOneNotification, true, store, request => Locked(store, () =>
            {
                var notification = data.Notifications.FirstOrDefault(x => x.UserId == request.User.User.Id && x.Item.Id.ToString() == request.Args[0]);
                return notification == null ? Results.StatusCode(StatusCodes.Status404NotFound) : ApiRoute.Json(notification.Item.IsRead = true);
            }));
        }

        private static IResult Locked(Store store, Func<IResult> answer)
        {
            lock (store.Lock)
            {
                return answer();
            }
        }

        #region who sees what

        /// <summary>
        /// The user's own orders: created by them or on a customer code they own
        /// </summary>
        private static bool IsMine(OrderData data, Order order, Account user)
            => order.Dto.CreatorId == user.User.Id || CodeOf(data, order.Dto.CustomerCodeId)?.IsOwner(user) == true;

        /// <summary>
        /// Own orders, and those of the customer codes the user manages as sales staff
        /// </summary>
        private static bool CanSee(OrderData data, Order order, Account user)
            => IsMine(data, order, user) || CodeOf(data, order.Dto.CustomerCodeId)?.IsManagedBy(user) == true;

        private static CustomerCode CodeOf(OrderData data, Guid customerCodeId) => data.CustomerCodes.FirstOrDefault(x => x.Code.Id == customerCodeId);

        private static IResult OrderOf(OrderData data, ApiRequest request, Func<Order, IResult> answer)
        {
            var order = Guid.TryParse(request.Args[0], out var id) ? data.Orders.FirstOrDefault(x => x.Dto.Id == id) : null;
            return order == null || !CanSee(data, order, request.User) ? Results.StatusCode(StatusCodes.Status404NotFound) : answer(order);
        }

        private static IResult SalesOrderOf(OrderData data, ApiRequest request, Func<SalesOrder, IResult> answer)
        {
            var salesOrder = data.SalesOrders.FirstOrDefault(x => x.Dto.OrderNumber == request.Args[0]);
            var order = data.Orders.FirstOrDefault(x => x.Dto.Id == salesOrder?.OrderId);
            return order == null || !CanSee(data, order, request.User) ? Results.StatusCode(StatusCodes.Status404NotFound) : answer(salesOrder);
        }

        #endregion

        #region orders

        /// <summary>
        /// A page of the user's orders, newest first, of the status and creator asked (All / no creator: any); and every creator of them
        /// </summary>
        private static IResult MyOrders(OrderData data, Account user, MyOrdersFilter filter)
        {
            if (filter == null || filter.Page < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            var mine = data.Orders.Where(x => IsMine(data, x, user)).OrderByDescending(x => x.Dto.CreatedTime).ToList();
            var orders = mine
                .Where(x => filter.Status == OrderStatus.All || filter.Status == OrderStatus.None || x.Dto.OrderStatus == filter.Status)
                .Where(x => filter.CreatorId == null || filter.CreatorId == Guid.Empty || x.Dto.CreatorId == filter.CreatorId)
                .Skip(filter.Page * PageSize).Take(PageSize)
                .Select(x => ShortOf(data, x)).ToList();
            var users = mine.Select(x => CreatorOf(x.Dto.CreatorId)).GroupBy(x => x.Id).Select(x => x.First()).ToList();
            return ApiRoute.Json(new MyOrdersDto { Orders = orders, AllUsers = users });

            OrderCreatorDto CreatorOf(Guid id) => new OrderCreatorDto { Id = id, Name = data.UserNames.TryGetValue(id, out var name) ? name : string.Empty };
        }

        private static ShortOrderDto ShortOf(OrderData data, Order order)
        {
            var dto = order.Dto;
            return new ShortOrderDto
            {
                Id = dto.Id,
                ConfirmCode = dto.ConfirmCode,
                CustomerCode = dto.CustomerCode,
                UpdatedTime = dto.UpdatedTime,
                CreatedTime = dto.CreatedTime,
                TotalOriginalPrice = dto.TotalOriginalPrice ?? 0,
                TotalPrice = dto.PaymentAmount,
                TotalWeight = dto.TotalWeight,
                CanViewConfirmedDepositAmount = dto.CanViewConfirmedDepositAmount,
                ConfirmedDepositAmount = dto.ConfirmedDepositAmount,
                OrderStatus = dto.OrderStatus,
                Creator = new OrderCreatorDto { Id = dto.CreatorId, Name = data.UserNames.TryGetValue(dto.CreatorId, out var name) ? name : string.Empty },
                DeliveryDate = dto.DeliveryDate,
                RequestedDeliveryDates = (dto.OrderDetails ?? new List<OrderDetailDto>()).Where(x => x.RequestedDeliveryDate.HasValue)
                    .Select(x => x.RequestedDeliveryDate.Value.Date).Distinct().OrderBy(x => x).ToList()
            };
        }

        /// <summary>
        /// The order with what the server adds: its factory's name and hotlines (empty ones where it has fewer), its ERP sales orders
        /// </summary>
        private static OrderResponseDto ResponseOf(OrderData data, Order order)
        {
            var factory = data.Factories.FirstOrDefault(x => x.Dto.Id == order.Dto.FactoryId);
            order.Dto.FactoryName = factory?.Dto.Name;
            order.Dto.Hotline1 = factory?.Hotlines.ElementAtOrDefault(0) ?? new FactoryHotlineDto();
            order.Dto.Hotline2 = factory?.Hotlines.ElementAtOrDefault(1) ?? new FactoryHotlineDto();
            order.Dto.OrderNumbers = data.SalesOrders.Where(x => x.OrderId == order.Dto.Id)
                .Select(x => new SalesOrderResponse { OrderNumber = x.Dto.OrderNumber, ERPOrderStatus = x.Dto.ERPOrderStatus, QRCode = x.Dto.QRCode }).ToList();
            return order.Dto;
        }

        /// <summary>
        /// The delivery address of the user's latest order (null when they have none)
        /// </summary>
        private static IResult LatestOrderInfo(OrderData data, Account user)
        {
            var latest = data.Orders.Where(x => x.Dto.CreatorId == user.User.Id).OrderByDescending(x => x.Dto.CreatedTime).FirstOrDefault();
            var address = latest == null ? null
                : data.Addresses.Where(x => x.UserId == user.User.Id).Select(x => x.Address).FirstOrDefault(x => x.Address == latest.Dto.ShippingAddress)
                  ?? new DeliveryAddress { Address = latest.Dto.ShippingAddress };
            return ApiRoute.Json(new UserOrderInfo { DeliveryAddress = address });
        }

        /// <summary>
        /// Creates an order (status Saved) or edits one (the creator's own, still Saved), its lines completed with their product codes;
        /// 400 when the order is wrong
        /// </summary>
        private static IResult Save(OrderData data, Account user, OrderResponseDto sent, bool edit)
        {
            var code = sent == null ? null : CodeOf(data, sent.CustomerCodeId);
            var existing = edit ? data.Orders.FirstOrDefault(x => x.Dto.Id == sent?.Id) : null;
            sent?.OrderDetails?.ForEach(x => x.ProductCodeDto = data.ProductCodes.FirstOrDefault(p => p.Code == x.ProductCode));
            if (code == null || !(code.IsOwner(user) || code.IsManagedBy(user)) || !code.FactoryIds.Contains(sent.FactoryId)
                || sent.OrderDetails == null || sent.OrderDetails.Count == 0
                || sent.OrderDetails.Any(x => x.ProductCodeDto == null || (x.Quantity ?? 0) <= 0 && (x.TotalWeight ?? 0) <= 0)
                || string.IsNullOrWhiteSpace(sent.PhoneNumber)
                || edit && (existing == null || existing.Dto.CreatorId != user.User.Id || existing.Dto.OrderStatus != OrderStatus.Saved))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            var now = DateTime.Now;
            sent.CustomerCode = code.Code.ERPCustomerCode;
            sent.AddedDaysForRDD = code.Code.AddedDaysForRDD;
            sent.CreatorId = user.User.Id;
            sent.UpdatedTime = now;
            sent.OrderStatus = OrderStatus.Saved;
            sent.PaymentAmount = sent.TotalOriginalPrice ?? 0;
            sent.PricingStrategy = data.PricingStrategies.TryGetValue(user.User.Country.ToString(), out var strategy) ? strategy : PricingStrategy.NormalPricing;
            if (existing == null)
            {
                sent.Id = Guid.NewGuid();
                sent.CreatedTime = now;
                sent.ConfirmCode = "EV" + (data.Orders.Count + 1).ToString("D6");
                existing = new Order();
                data.Orders.Add(existing);
                data.Notifications.Add(new Notification
                {
                    UserId = user.User.Id,
                    Item = new OrderUpdateNotificationItem
                    {
                        Id = Guid.NewGuid(), OrderUpdatesNotificationType = OrderUpdateNotificationType.OrderNew, Title = sent.ConfirmCode,
                        Content = sent.CustomerCode, CreatedDate = now, TargetString = sent.Id.ToString()
                    }
                });
            }
            else
            {
                sent.CreatedTime = existing.Dto.CreatedTime;
                sent.ConfirmCode = existing.Dto.ConfirmCode;
            }

            existing.Dto = sent;
            existing.IsRead = true;
            existing.Histories.Add(new OrderHistoryDto { OrderStatus = edit ? OrderStatus.Updated : OrderStatus.Saved, UpdatedTime = now });
            return ApiRoute.Json(sent.Id);
        }

        #endregion

        #region sales staff, notifications

        /// <summary>
        /// A page of the orders on the customer codes the user manages, created in the range (the last 90 days where unset),
        /// of the customer type and status asked; only those short of their ordered weight where asked
        /// </summary>
        private static IResult SalesStaffOrders(OrderData data, Account user, SalesStaffOrdersFilter filter)
        {
            if (filter == null || filter.Page < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            var to = filter.ToDate == default(DateTime) ? DateTime.Today : filter.ToDate.Date;
            var from = filter.FromDate == default(DateTime) ? DateTime.Today.AddDays(-90) : filter.FromDate.Date;
            var orders = data.Orders
                .Select(x => new { Order = x, Code = CodeOf(data, x.Dto.CustomerCodeId) })
                .Where(x => x.Code != null && x.Code.IsManagedBy(user))
                .Where(x => filter.CustomerType == ManagedCustomerCodeType.All || x.Code.StaffType == filter.CustomerType)
                .Where(x => string.IsNullOrEmpty(filter.CustomerCode) || x.Code.Code.ERPCustomerCode.Contains(filter.CustomerCode, StringComparison.OrdinalIgnoreCase))
                .Where(x => filter.OrderStatus == OrderStatus.All || filter.OrderStatus == OrderStatus.None || x.Order.Dto.OrderStatus == filter.OrderStatus)
                .Where(x => x.Order.Dto.CreatedTime.Date >= from && x.Order.Dto.CreatedTime.Date <= to)
                .Select(x => new SalesStaffOrderDto
                {
                    Id = x.Order.Dto.Id,
                    ConfirmCode = x.Order.Dto.ConfirmCode,
                    OrderStatus = x.Order.Dto.OrderStatus,
                    CreatedTime = x.Order.Dto.CreatedTime,
                    CustomerCode = x.Code.Code.ERPCustomerCode,
                    TotalWeightOfOrder = x.Order.Dto.TotalWeight,
                    TotalWeightOfSalesOrders = data.SalesOrders.Where(s => s.OrderId == x.Order.Dto.Id).Sum(s => s.Dto.Weight ?? 0)
                })
                .Where(x => !filter.OnlyNotMeetQuantityOrders || x.TotalWeightOfSalesOrders < x.TotalWeightOfOrder)
                .OrderByDescending(x => x.CreatedTime)
                .Skip(filter.Page * PageSize).Take(PageSize).ToList();
            return ApiRoute.Json(orders);
        }

        /// <summary>
        /// The user's order notifications from..from+count, newest first, with the number unread
        /// </summary>
        private static IResult Notifications(OrderData data, ApiRequest request)
        {
            if (!int.TryParse(request.Args[0], out var from) || !int.TryParse(request.Args[1], out var count) || from < 0 || count < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            var mine = data.Notifications.Where(x => x.UserId == request.User.User.Id).Select(x => x.Item).OrderByDescending(x => x.CreatedDate).ToList();
            return ApiRoute.Json(new OrderUpdateNotification { OrderUpdates = mine.Skip(from).Take(count).ToList(), NumberOfUnreadOrderUpdates = mine.Count(x => !x.IsRead) });
        }

        #endregion
    }

    #region data

    /// <summary>
    /// Seed/Orders.json: the orders, their ERP sales orders, the customer codes, factories and delivery addresses they refer to
    /// </summary>
    public class OrderData
    {
        /// <summary>
        /// The day the seed's dates are written for: at start they move by as many days as today is later
        /// </summary>
        public DateTime SeedDate { get; set; }

        /// <summary>
        /// The users' names shown as order creators (set from the store at start)
        /// </summary>
        [JsonIgnore]
        public Dictionary<Guid, string> UserNames { get; set; } = new Dictionary<Guid, string>();

        public List<CustomerCode> CustomerCodes { get; set; } = new List<CustomerCode>();

        public List<Factory> Factories { get; set; } = new List<Factory>();

        public List<UserAddress> Addresses { get; set; } = new List<UserAddress>();

        public List<Order> Orders { get; set; } = new List<Order>();

        public List<SalesOrder> SalesOrders { get; set; } = new List<SalesOrder>();

        public List<Notification> Notifications { get; set; } = new List<Notification>();

        /// <summary>
        /// The product codes the order lines refer to (from Seed/ProductCodes.json)
        /// </summary>
        [JsonIgnore]
        public List<ProductCodeDto> ProductCodes { get; set; }

        /// <summary>
        /// Each country's pricing strategy, given to the orders created there (from Seed/ProductCodes.json)
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, PricingStrategy> PricingStrategies { get; set; }

        public void ShiftDates(TimeSpan by)
        {
            foreach (var order in Orders)
            {
                order.Dto.CreatedTime += by;
                order.Dto.UpdatedTime += by;
                order.Dto.DeliveryDate += by;
                order.Dto.OrderDetails.ForEach(x => x.RequestedDeliveryDate += by);
                order.Histories.ForEach(x => x.UpdatedTime += by);
                order.Notes.ForEach(x => x.UpdatedTime += by);
            }

            foreach (var salesOrder in SalesOrders)
            {
                salesOrder.Dto.ConfirmedDeliveryDate += by;
                salesOrder.Dto.TruckPlateDeliveryTime += by;
                salesOrder.Dto.EInvoiceLinks.ForEach(x => x.IssuedDate += by);
                salesOrder.Notes.ForEach(x => x.UpdatedTime += by);
            }

            Notifications.ForEach(x => x.Item.CreatedDate += by);
        }
    }

    public class Order
    {
        public OrderResponseDto Dto { get; set; }

        /// <summary>
        /// Whether the customer has seen the order's last update
        /// </summary>
        public bool IsRead { get; set; }

        public List<OrderHistoryDto> Histories { get; set; } = new List<OrderHistoryDto>();

        public List<NoteDto> Notes { get; set; } = new List<NoteDto>();
    }

    public class SalesOrder
    {
        public Guid OrderId { get; set; }

        public SalesOrderDto Dto { get; set; }

        public List<NoteDto> Notes { get; set; } = new List<NoteDto>();
    }

    public class Notification
    {
        public Guid UserId { get; set; }

        public OrderUpdateNotificationItem Item { get; set; }
    }

    #endregion
}
