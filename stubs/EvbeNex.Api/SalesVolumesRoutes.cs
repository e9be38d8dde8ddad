// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Enums.SalesVolumes;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Models.SalesVolumes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// SalesVolumesApiConfig: sales volumes (kg) summed from the sales records of the customer codes, for a customer over his
    /// own codes, for a sales staff over his customers' codes; by month or quarter, product code, category, code and customer
    /// </summary>
    public static class SalesVolumesRoutes
    {
        private static readonly ConditionalWeakTable<Store, MyCustomerData> DataOfStore = new ConditionalWeakTable<Store, MyCustomerData>();

        public static void Map(WebApplication app, Store store, MyCustomerData customers)
        {
            customers.SalesRecords = Store.LoadSeed<SalesVolumeData>("SalesVolumes").Records;
            customers.SalesRecords.AddRange(CompletedOrders());
            DataOfStore.AddOrUpdate(store, customers);
            var config = new SalesVolumesApiConfig();

            app.MapApi("POST", config.GetSalesVolumeDetailsForCustomer, true, store, request
                => Details(store, customers, request, UserRole.Customer, (r, userId) => customers.Customers.Any(c => c.UserIds.Contains(userId) && c.Info.Id == r.CustomerInfoId)));
            app.MapApi("POST", config.GetSalesVolumeDetailsForSales, true, store, request
                => Details(store, customers, request, UserRole.Sales, (r, userId) => r.SalesManId == userId));
            app.MapApi("POST", config.GetSalesVolumesByCustomerInfo, true, store, request =>
            {
                var filter = request.Body<SalesVolumeFilter>();
                if (request.User.User.Role != UserRole.Sales || !IsValid(filter))
                {
                    return Results.StatusCode(request.User.User.Role != UserRole.Sales ? StatusCodes.Status403Forbidden : StatusCodes.Status400BadRequest);
                }

                lock (store.Lock)
                {
                    return ApiRoute.Json(Select(customers, filter, r => r.SalesManId == request.User.User.Id)
                        .GroupBy(r => r.CustomerInfoId)
                        .Select(g => new CustomerInfoSalesVolume { CustomerInfoId = g.Key, CustomerCDNCode = g.First().CustomerCDNCode, Quantity = g.Sum(r => r.Quantity) })
                        .OrderByDescending(x => x.Quantity).ToList());
                }
            });
            app.MapApi("GET", config.GetSalesVolumeTotalOfCurrentYear, true, store, request =>
            {
                lock (store.Lock)
                {
                    return request.User.User.Role != UserRole.Sales
                        ? Results.StatusCode(StatusCodes.Status403Forbidden)
                        : ApiRoute.Json(TotalOf(Resolve(customers).Where(r => r.Date.Year == DateTime.Today.Year && r.SalesManId == request.User.User.Id).ToList()));
                }
            });
            app.MapApi("GET", config.GetCustomerInfoLatestSalesVolumeOfCurrentYear, true, store, request =>
            {
                lock (store.Lock)
                {
                    var customer = customers.Find(request.Args[0]);
                    if (request.User.User.Role != UserRole.Sales || customer == null || customer.StaffId != request.User.User.Id)
                    {
                        return Results.StatusCode(request.User.User.Role != UserRole.Sales ? StatusCodes.Status403Forbidden : StatusCodes.Status404NotFound);
                    }

                    return ApiRoute.Json(TotalOf(Resolve(customers).Where(r => r.Date.Year == DateTime.Today.Year && r.CustomerInfoId == customer.Info.Id).ToList()));
                }
            });
        }

        /// <summary>
        /// The sales of the current year over the customer codes of a customer user (the figure on the customer's own screen)
        /// </summary>
        public static SalesVolumeTotal TotalOfCurrentYearOfCustomerUser(Store store, Guid userId)
        {
            lock (store.Lock)
            {
                return DataOfStore.TryGetValue(store, out var customers)
                    ? TotalOf(Resolve(customers).Where(r => r.Date.Year == DateTime.Today.Year && customers.Customers.Any(c => c.Info.Id == r.CustomerInfoId && c.UserIds.Contains(userId))).ToList())
                    : null;
            }
        }

        /// <summary>
        /// The customer's sales (kg) of the current year
        /// </summary>
        public static double QuantityOfCurrentYear(MyCustomerData customers, Guid customerInfoId)
            => Resolve(customers).Where(r => r.Date.Year == DateTime.Today.Year && r.CustomerInfoId == customerInfoId).Sum(r => r.Quantity);

        private static IResult Details(Store store, MyCustomerData customers, ApiRequest request, UserRole role, Func<ResolvedRecord, Guid, bool> isUsers)
        {
            var filter = request.Body<SalesVolumeFilter>();
            if (request.User.User.Role != role)
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            if (!IsValid(filter))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                var selected = Select(customers, filter, r => isUsers(r, request.User.User.Id));
                var periods = new double[PeriodOf(filter.EndPeriod, filter.DisplayType) - PeriodOf(filter.BeginPeriod, filter.DisplayType) + 1];
                foreach (var record in selected)
                {
                    periods[PeriodOf(record.Date, filter.DisplayType) - PeriodOf(filter.BeginPeriod, filter.DisplayType)] += record.Quantity;
                }

                return ApiRoute.Json(new SalesVolumeDetails
                {
                    SalesVolumesTotal = TotalOf(selected),
                    PeriodQuantity = periods,
                    ProductCodeSalesVolumes = selected.GroupBy(r => r.ProductCode)
                        .Select(g => new ProductCodeSalesVolume { ProductCode = g.Key, Quantity = g.Sum(r => r.Quantity) }).OrderByDescending(x => x.Quantity).ToList(),
                    ProductCategorySalesVolumes = selected.GroupBy(r => r.CategoryName)
                        .Select(g => new ProductCategorySalesVolume { CategoryName = g.Key, Quantity = g.Sum(r => r.Quantity) }).OrderByDescending(x => x.Quantity).ToList(),
                    CustomerCodeSalesVolumes = selected.GroupBy(r => r.CustomerCodeId)
                        .Select(g => new CustomerCodeSalesVolume { CustomerCodeId = g.Key, ErpCustomerCode = g.First().ErpCustomerCode, Quantity = g.Sum(r => r.Quantity) }).OrderByDescending(x => x.Quantity).ToList()
                });
            }
        }

        /// <summary>
        /// The lines of the completed orders, as the orders' own seed holds them (orders placed on the app are only saved or
        /// sent here: none of them completes), with the category of their product code
        /// </summary>
        private static IEnumerable<SalesRecord> CompletedOrders()
        {
            var orders = Store.LoadSeed<OrderSeed>("Orders");
            var codes = Store.LoadSeed<ProductCodeSeed>("ProductCodes").ProductCodes.Select(x => x.Dto).ToList();
            var categories = Store.LoadSeed<ProductSeed>("Products").Categories;
            return from order in orders.Orders
                   where order.Dto.OrderStatus == OrderStatus.Completed
                   let date = order.Dto.UpdatedTime + (DateTime.Today - orders.SeedDate.Date)
                   from line in order.Dto.OrderDetails
                   select new SalesRecord
                   {
                       YearsAgo = DateTime.Today.Year - date.Year,
                       Month = date.Month,
                       Day = date.Day,
                       CustomerCodeId = order.Dto.CustomerCodeId,
                       ProductCode = line.ProductCode,
                       CategoryName = categories.FirstOrDefault(c => c.Id == codes.FirstOrDefault(x => x.Code == line.ProductCode)?.CategoryId)?.Name,
                       Quantity = line.TotalWeight ?? 0
                   };
        }

        /// <summary>
        /// A period within one year, its end not before its begin
        /// </summary>
        private static bool IsValid(SalesVolumeFilter filter)
            => filter != null && filter.BeginPeriod.Date <= filter.EndPeriod.Date && filter.BeginPeriod.Year == filter.EndPeriod.Year;

        private static int PeriodOf(DateTime date, SalesVolumesDisplayType type)
            => type == SalesVolumesDisplayType.ByQuarter ? (date.Month - 1) / 3 : date.Month - 1;

        /// <summary>
        /// The records of the user in the filter's period, of its customer (sales staff) and its customer code when set
        /// </summary>
        private static List<ResolvedRecord> Select(MyCustomerData customers, SalesVolumeFilter filter, Func<ResolvedRecord, bool> isUsers)
            => Resolve(customers)
                .Where(r => isUsers(r) && r.Date.Date >= filter.BeginPeriod.Date && r.Date.Date <= filter.EndPeriod.Date)
                .Where(r => filter.CustomerInfoId == Guid.Empty || r.CustomerInfoId == filter.CustomerInfoId)
                .Where(r => filter.CustomerCodeId == Guid.Empty || r.CustomerCodeId == filter.CustomerCodeId)
                .ToList();

        private static SalesVolumeTotal TotalOf(List<ResolvedRecord> records)
            => new SalesVolumeTotal { Quantity = records.Sum(r => r.Quantity), UpdatedTime = records.Any() ? records.Max(r => r.Date) : (DateTime?)null };

        /// <summary>
        /// Each record with its date and the customer of its customer code (records of codes no customer holds any more drop out)
        /// </summary>
        private static IEnumerable<ResolvedRecord> Resolve(MyCustomerData customers)
            => from record in customers.SalesRecords
               from customer in customers.Customers
               from code in customer.Info.CustomerCodes ?? new List<CustomerCodeDto>()
               where code.Id == record.CustomerCodeId
               select new ResolvedRecord
               {
                   Date = new DateTime(DateTime.Today.Year - record.YearsAgo, record.Month, record.Day),
                   CustomerCodeId = code.Id,
                   ErpCustomerCode = code.ERPCustomerCode,
                   CustomerInfoId = customer.Info.Id,
                   CustomerCDNCode = customer.Info.CustomerCode,
                   SalesManId = customer.StaffId,
                   ProductCode = record.ProductCode,
                   CategoryName = record.CategoryName,
                   Quantity = record.Quantity
               };
    }

    public class SalesVolumeData
    {
        public List<SalesRecord> Records { get; set; } = new List<SalesRecord>();
    }

    /// <summary>
    /// A sale (kg of a product code to a customer code) on a day of the current year (YearsAgo 0) or of one before
    /// </summary>
    public class SalesRecord
    {
        public int YearsAgo { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        public Guid CustomerCodeId { get; set; }

        public string ProductCode { get; set; }

        public string CategoryName { get; set; }

        public double Quantity { get; set; }
    }

    /// <summary>
    /// What the sales volumes read of the orders', product codes' and products' seeds
    /// </summary>
    public class OrderSeed
    {
        public DateTime SeedDate { get; set; }

        public List<OrderSeedItem> Orders { get; set; } = new List<OrderSeedItem>();
    }

    public class OrderSeedItem
    {
        public OrderResponseDto Dto { get; set; }
    }

    public class ProductCodeSeed
    {
        public List<ProductCodeSeedItem> ProductCodes { get; set; } = new List<ProductCodeSeedItem>();
    }

    public class ProductCodeSeedItem
    {
        public ProductCodeSeedDto Dto { get; set; }
    }

    public class ProductCodeSeedDto
    {
        public string Code { get; set; }

        public Guid CategoryId { get; set; }
    }

    public class ProductSeed
    {
        public List<ProductCodeSeedCategory> Categories { get; set; } = new List<ProductCodeSeedCategory>();
    }

    public class ProductCodeSeedCategory
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class ResolvedRecord
    {
        public DateTime Date { get; set; }

        public Guid CustomerCodeId { get; set; }

        public string ErpCustomerCode { get; set; }

        public Guid CustomerInfoId { get; set; }

        public string CustomerCDNCode { get; set; }

        public Guid SalesManId { get; set; }

        public string ProductCode { get; set; }

        public string CategoryName { get; set; }

        public double Quantity { get; set; }
    }
}
