// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;

namespace EvbeNex.Api
{
    /// <summary>
    /// CustomerCodeApiConfig: the customer codes (ERP accounts) a user orders for
    /// </summary>
    public static class CustomerCodeRoutes
    {
        public static void Map(WebApplication app, Store store, List<CustomerCode> codes)
        {
            var config = new CustomerCodeApiConfig();

            app.MapApi("GET", config.GetCustomerCodesOfUser, true, store, request => ApiRoute.Json(CodesOf(store, codes, request.User, false)));
            app.MapApi("GET", config.GetCustomerCodesOfUserIncludingArchival, true, store, request => ApiRoute.Json(CodesOf(store, codes, request.User, true)));
        }

        private static List<BaseCustomerCodeDto> CodesOf(Store store, List<CustomerCode> codes, Account user, bool withArchival)
        {
            lock (store.Lock)
            {
                return codes.Where(x => (withArchival || !x.Archival) && (x.IsOwner(user) || x.IsManagedBy(user))).Select(x => x.Code).ToList();
            }
        }
    }

    /// <summary>
    /// A customer code as the server keeps it: who orders with it (owners), which sales staff manage it and how, its factories
    /// </summary>
    public class CustomerCode
    {
        public BaseCustomerCodeDto Code { get; set; }

        public bool Archival { get; set; }

        public List<Guid> OwnerIds { get; set; } = new List<Guid>();

        public List<Guid> StaffIds { get; set; } = new List<Guid>();

        public ManagedCustomerCodeType StaffType { get; set; } = ManagedCustomerCodeType.Direct;

        public List<Guid> FactoryIds { get; set; } = new List<Guid>();

        public bool IsOwner(Account user) => OwnerIds.Contains(user.User.Id);

        public bool IsManagedBy(Account user) => StaffIds.Contains(user.User.Id);
    }
}
