// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Models.SalesVolumes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// ProCustomerApiConfig, AccountReceivableApiConfig, EInvoiceApiConfig: the Pro-customer dashboard, its account
    /// receivable changes and its e-invoices; only approved Pro users listed in Seed/ProCustomers.json get them (403 otherwise)
    /// </summary>
    public static class ProCustomerRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var data = Store.LoadSeed<ProCustomerData>("ProCustomers");
            var promotions = Store.LoadSeed<PromotionsData>("Promotions");
            var proConfig = new ProCustomerApiConfig();
            var receivableConfig = new AccountReceivableApiConfig();
            var eInvoiceConfig = new EInvoiceApiConfig();

            app.MapApi("GET", proConfig.GetAvailableNotificationCategories, true, store, request =>
                WithCustomer(store, data, request, customer => ApiRoute.Json(CategoriesOf(store, customer, request.User, promotions))));
            app.MapApi("GET", proConfig.GetCustomerCodeDiscountDetailsList, true, store, request =>
                WithCustomer(store, data, request, customer => ApiRoute.Json(customer.Discounts)));

            app.MapApi("GET", receivableConfig.GetDetails, true, store, request =>
                WithCustomer(store, data, request, customer => ApiRoute.Json(CurrentReceivables(customer))));
            app.MapApi("GET", receivableConfig.GetByRange, true, store, request =>
                WithCustomer(store, data, request, customer => Page(customer.Receivables.OrderByDescending(x => x.UpdatedTime), request)));

            app.MapApi("GET", eInvoiceConfig.GetByRange, true, store, request =>
                WithCustomer(store, data, request, customer => Page(customer.EInvoices.OrderByDescending(x => x.IssuedDate), request)));
        }

        /// <summary>
        /// The answer of the handler for the Pro customer of the request's user; 403 when the user is not an approved Pro customer
        /// </summary>
        private static IResult WithCustomer(Store store, ProCustomerData data, ApiRequest request, Func<ProCustomer, IResult> handler)
        {
            lock (store.Lock)
            {
                var customer = data.Customers.FirstOrDefault(x => x.Username == request.User.User.Username);
                if (customer == null || request.User.User.ProRequestStatus != ProRequestStatus.Approved)
                {
                    return Results.StatusCode(StatusCodes.Status403Forbidden);
                }

                return handler(customer);
            }
        }

        /// <summary>
        /// The items from..from+count of the ordered list (url args {0} from and {1} count); 400 when they are not numbers
        /// </summary>
        private static IResult Page<T>(IEnumerable<T> items, ApiRequest request)
        {
            if (!int.TryParse(request.Args[0], out var from) || !int.TryParse(request.Args[1], out var count) || from < 0 || count < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            return ApiRoute.Json(items.Skip(from).Take(count).ToList());
        }

        /// <summary>
        /// The latest value of each customer code
        /// </summary>
        private static List<AccountReceivableDetails> CurrentReceivables(ProCustomer customer)
            => customer.Receivables.GroupBy(x => x.CustomerCode)
                .Select(x => x.OrderByDescending(y => y.UpdatedTime).First())
                .OrderBy(x => x.CustomerCode)
                .ToList();

        /// <summary>
        /// The cards' totals (the sales volume's from the sales records) and the latest item of each notification list (business info: the promotions seed, which only the CMS changes)
        /// </summary>
        private static ProCustomerNotificationCategoriesDto CategoriesOf(Store store, ProCustomer customer, Account user, PromotionsData promotions)
        {
            var country = user.User.Country;
            var latestPromotion = promotions.VisibleTo(user).Select(x => x.Promotion).OrderByDescending(x => x.CreatedTime).FirstOrDefault();
            var receivables = CurrentReceivables(customer);
            var latestReceivable = customer.Receivables.OrderByDescending(x => x.UpdatedTime).FirstOrDefault();
            var latestEInvoice = customer.EInvoices.OrderByDescending(x => x.IssuedDate).FirstOrDefault();

            return new ProCustomerNotificationCategoriesDto
            {
                CanViewAccountReveivableValue = customer.CanViewAccountReceivable,
                AccountReceivableValue = customer.CanViewAccountReceivable ? receivables.Sum(x => x.Value) : (double?)null,
                AccountReceivableUpdatedTime = customer.CanViewAccountReceivable ? receivables.Max(x => x.UpdatedTime) : null,
                CanViewCustomerSaleVolume = customer.CanViewSalesVolume,
                SalesVolumeTotal = customer.CanViewSalesVolume ? SalesVolumesRoutes.TotalOfCurrentYearOfCustomerUser(store, user.User.Id) : null,
                CanViewCustomerCodeDiscount = customer.Discounts.Any(),
                CustomerCodeDiscountMonthValue = customer.Discounts.Any() ? customer.Discounts.Sum(x => x.MonthDiscount) : (double?)null,
                CustomerCodeDiscountMonthUpdatedTime = customer.Discounts.Max(x => x.UpdatedTime),
                LatestBusinessInfoItemContent = latestPromotion?.Title,
                CanViewEInvoiceNotify = customer.CanViewEInvoice,
                LatestEInvoiceItemContent = customer.CanViewEInvoice && latestEInvoice != null
                    ? $"{latestEInvoice.InvoiceNumber} - {latestEInvoice.IssuedDate:dd/MM/yyyy}" : null,
                CanViewAccRecTransNotify = customer.CanViewAccountReceivable,
                LatestAccRecTransItemContent = customer.CanViewAccountReceivable && latestReceivable != null
                    ? $"{latestReceivable.CustomerCode}: {CurrencyHelper.GetPriceStringWithSuffix(latestReceivable.Value, country)} ({latestReceivable.UpdatedTime?.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)})" : null
            };
        }
    }

    public class ProCustomerData
    {
        public List<ProCustomer> Customers { get; set; } = new List<ProCustomer>();
    }

    /// <summary>
    /// What a Pro customer's dashboard shows; an empty list or a false flag hides its card
    /// </summary>
    public class ProCustomer
    {
        public string Username { get; set; }

        public bool CanViewAccountReceivable { get; set; }

        public bool CanViewEInvoice { get; set; }

        /// <summary>
        /// The sales volume card, its figure the sales of the current year over the user's customer codes
        /// </summary>
        public bool CanViewSalesVolume { get; set; }

        public List<CustomerCodeDiscountDetailsDto> Discounts { get; set; } = new List<CustomerCodeDiscountDetailsDto>();

        /// <summary>
        /// Every change of an account receivable, each with the value before it
        /// </summary>
        public List<AccountReceivableDetails> Receivables { get; set; } = new List<AccountReceivableDetails>();

        public List<EInvoiceDto> EInvoices { get; set; } = new List<EInvoiceDto>();
    }
}
