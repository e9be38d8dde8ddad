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
    /// MyCustomerApiConfig: the customers a sales staff looks after (current ones have a customer code, potential ones not),
    /// their brands and tags; also maps the sales volumes, which are computed over these customers
    /// </summary>
    public static class MyCustomerRoutes
    {
        private const int PageSize = 10;

        public static void Map(WebApplication app, Store store)
        {
            var data = Store.LoadSeed<MyCustomerData>("MyCustomers");
            var config = new MyCustomerApiConfig();

            app.MapApi("POST", config.GetMyCustomerList, true, store, request => GetMyCustomerList(store, data, request));
            app.MapApi("POST", config.SaveMyCustomer, true, store, request => SaveMyCustomer(store, data, request.User, request.Body<CustomerInfoDto>()));
            app.MapApi("POST", config.DeletePotentialCustomer, true, store, request => DeletePotentialCustomer(store, data, request));
            app.MapApi("GET", config.GetMyCustomerInfo, true, store, request => GetMyCustomerInfo(store, data, request));
            app.MapApi("GET", config.SearchMyCustomer, true, store, request => SearchMyCustomer(store, data, request));
            app.MapApi("GET", config.GetBrandsOfSaleStaff, true, store, request =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(data.BrandsOfStaff.TryGetValue(request.User.User.Id, out var brands) ? brands : new List<Brand>());
                }
            });
            app.MapApi("GET", config.GetAllTags, true, store, request =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(data.Tags);
                }
            });
            app.MapApi("GET", config.GetAllCustomersOfSalesStaff, true, store, request =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(data.CustomersOf(request.User.User.Id).Where(x => !string.IsNullOrEmpty(x.Info.CustomerCode))
                        .Select(x => new BaseCustomerInfoDto { Id = x.Info.Id, CustomerCode = x.Info.CustomerCode }).ToList());
                }
            });

            SalesVolumesRoutes.Map(app, store, data);
        }

        /// <summary>
        /// A page of the staff's customers that match the filter, from the offset; each with its sales volume of the current year
        /// </summary>
        private static IResult GetMyCustomerList(Store store, MyCustomerData data, ApiRequest request)
        {
            var filter = request.Body<MyCustomerFilterResponse>();
            if (filter == null || !int.TryParse(request.Args[0], out var offset) || offset < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                var page = data.CustomersOf(request.User.User.Id)
                    .Where(x => filter.CustomerCodeType == CustomerCodeType.All || x.Info.CustomerType == filter.CustomerCodeType)
                    .Where(x => filter.CustomerInfoType == CustomerInfoType.All || x.IsInfoUpdated == (filter.CustomerInfoType == CustomerInfoType.UpdatedInfo))
                    .OrderByDescending(x => x.Info.CreatedTime)
                    .Skip(offset).Take(PageSize)
                    .Select(x => x.Info).ToList();
                foreach (var customer in page)
                {
                    customer.SalesVolumesQuantity = SalesVolumesRoutes.QuantityOfCurrentYear(data, customer.Id);
                }

                return ApiRoute.Json(page);
            }
        }

        /// <summary>
        /// Creates a potential customer of the staff (new id) or updates one of the staff's customers; an ID number or a phone
        /// number another customer has is refused
        /// </summary>
        private static IResult SaveMyCustomer(Store store, MyCustomerData data, Account user, CustomerInfoDto sent)
        {
            if (sent == null || sent.Id == Guid.Empty || string.IsNullOrWhiteSpace(sent.Name))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                var existing = data.Customers.FirstOrDefault(x => x.Info.Id == sent.Id);
                if (existing != null && existing.StaffId != user.User.Id)
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }

                var others = data.Customers.Where(x => x.Info.Id != sent.Id).Select(x => x.Info).ToList();
                if (!string.IsNullOrEmpty(sent.Identify) && others.Any(x => x.Identify == sent.Identify))
                {
                    return ApiRoute.Json(SaveMyCustomerStatus.IdDuplicated);
                }

                if (!string.IsNullOrEmpty(sent.Phone) && others.Any(x => x.Phone == sent.Phone))
                {
                    return ApiRoute.Json(SaveMyCustomerStatus.PhoneNumberDuplicated);
                }

                if (existing == null)
                {
                    existing = new MyCustomer
                    {
                        StaffId = user.User.Id,
                        Info = new CustomerInfoDto
                        {
                            Id = sent.Id,
                            PotentialCode = sent.PotentialCode,
                            CreatedTime = DateTime.Now,
                            CustomerType = CustomerCodeType.Potential,
                            CustomerCodes = new List<CustomerCodeDto>()
                        }
                    };
                    data.Customers.Add(existing);
                }

                existing.Info.Name = sent.Name;
                existing.Info.Identify = sent.Identify;
                existing.Info.Phone = sent.Phone;
                existing.Info.Address = sent.Address;
                existing.Info.Competitors = sent.Competitors;
                existing.Info.Brand = sent.Brand;
                existing.Info.Tags = sent.Tags ?? new List<string>();
                return ApiRoute.Json(SaveMyCustomerStatus.Success);
            }
        }

        /// <summary>
        /// Deletes one of the staff's potential customers; a current customer (with a customer code) stays: Error
        /// </summary>
        private static IResult DeletePotentialCustomer(Store store, MyCustomerData data, ApiRequest request)
        {
            lock (store.Lock)
            {
                var customer = data.Find(request.Args[0]);
                if (customer == null || customer.StaffId != request.User.User.Id)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                if (!string.IsNullOrEmpty(customer.Info.CustomerCode))
                {
                    return ApiRoute.Json(DeleteCustomerStatus.Error);
                }

                data.Customers.Remove(customer);
                return ApiRoute.Json(DeleteCustomerStatus.Success);
            }
        }

        /// <summary>
        /// A customer of the staff (or of a staff the manager leads), with its customer codes
        /// </summary>
        private static IResult GetMyCustomerInfo(Store store, MyCustomerData data, ApiRequest request)
        {
            lock (store.Lock)
            {
                var customer = data.Find(request.Args[0]);
                var userId = request.User.User.Id;
                if (customer == null || !(customer.StaffId == userId || data.StaffOf(userId).Contains(customer.StaffId)))
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                customer.Info.SalesVolumesQuantity = SalesVolumesRoutes.QuantityOfCurrentYear(data, customer.Info.Id);
                return ApiRoute.Json(customer.Info);
            }
        }

        /// <summary>
        /// The staff's customers (a manager's: those of the staff he leads) whose name, customer code, potential code or
        /// ERP code holds the text; each named by its customer code, else its potential code
        /// </summary>
        private static IResult SearchMyCustomer(Store store, MyCustomerData data, ApiRequest request)
        {
            var text = request.Args[0];
            if (string.IsNullOrWhiteSpace(text) || !bool.TryParse(request.Args[1], out var isManager))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                var userId = request.User.User.Id;
                var staffIds = isManager ? data.StaffOf(userId) : new List<Guid> { userId };
                var found = data.Customers.Where(x => staffIds.Contains(x.StaffId)).Select(x => x.Info)
                    .Where(x => new[] { x.Name, x.CustomerCode, x.PotentialCode }.Concat((x.CustomerCodes ?? new List<CustomerCodeDto>()).Select(c => c.ERPCustomerCode))
                        .Any(value => value != null && value.Contains(text.Trim(), StringComparison.OrdinalIgnoreCase)))
                    .Select(x => new ShortCustomer(x.Id, CodesOf(x), x.Name, x.Address, x.Phone, x.CustomerType, CodesOf(x), x.CustomerType.ToString()))
                    .ToList();
                return ApiRoute.Json(found);
            }
        }

        private static string CodesOf(CustomerInfoDto customer)
            => string.IsNullOrEmpty(customer.CustomerCode) ? customer.PotentialCode : customer.CustomerCode;
    }

    public class MyCustomerData
    {
        public List<MyCustomer> Customers { get; set; } = new List<MyCustomer>();

        public Dictionary<Guid, List<Brand>> BrandsOfStaff { get; set; } = new Dictionary<Guid, List<Brand>>();

        public List<string> Tags { get; set; } = new List<string>();

        /// <summary>
        /// The sales staff each manager leads
        /// </summary>
        public Dictionary<Guid, List<Guid>> StaffOfManagers { get; set; } = new Dictionary<Guid, List<Guid>>();

        /// <summary>
        /// The sales of the customers' codes (SalesVolumes seed)
        /// </summary>
        [JsonIgnore]
        public List<SalesRecord> SalesRecords { get; set; } = new List<SalesRecord>();

        public IEnumerable<MyCustomer> CustomersOf(Guid staffId) => Customers.Where(x => x.StaffId == staffId);

        public List<Guid> StaffOf(Guid managerId) => StaffOfManagers.TryGetValue(managerId, out var staff) ? staff : new List<Guid>();

        public MyCustomer Find(string id) => Guid.TryParse(id, out var guid) ? Customers.FirstOrDefault(x => x.Info.Id == guid) : null;
    }

    /// <summary>
    /// A customer as the server keeps it: what the app sees, plus its staff and the app users who are this customer
    /// </summary>
    public class MyCustomer
    {
        /// <summary>
        /// The sales staff who looks after the customer (CustomerInfoDto.SalesManId is not sent)
        /// </summary>
        public Guid StaffId { get; set; }

        public List<Guid> UserIds { get; set; } = new List<Guid>();

        public CustomerInfoDto Info { get; set; }

        /// <summary>
        /// ID number, phone and address are all known
        /// </summary>
        public bool IsInfoUpdated => !string.IsNullOrEmpty(Info.Identify) && !string.IsNullOrEmpty(Info.Phone) && !string.IsNullOrEmpty(Info.Address);
    }
}
