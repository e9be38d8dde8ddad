// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// ProductCodeApiConfig: the orderable codes (package, pellet size) of products, which customer codes may order them, prices
    /// </summary>
    public static class ProductCodeRoutes
    {
        private const int MinSearchLength = 2;
        private const int MaxSearchResults = 20;

        public static void Map(WebApplication app, Store store)
        {
            var config = new ProductCodeApiConfig();
            var data = Store.LoadSeed<ProductCodesData>("ProductCodes");

            app.MapApi("GET", config.SearchProductCodes, true, store, request => Search(store, data, request.Args[0], request.Args[1]));
            app.MapApi("GET", config.GetProductCodesByProductId, true, store, request => ByProduct(store, data, request.Args[0], request.Args[1]));
            app.MapApi("POST", config.GetUnSupportedProductCodesByCustomerCode, true, store, request => Unsupported(store, data, request));
            app.MapApi("POST", config.GetProductCodePriceDto, true, store, request => Prices(store, data, request));
        }

        /// <summary>
        /// Codes holding the text (case ignored) that the customer code may order; 400 for less than 2 characters or a malformed id
        /// </summary>
        private static IResult Search(Store store, ProductCodesData data, string code, string customerCodeId)
        {
            if (string.IsNullOrWhiteSpace(code) || code.Trim().Length < MinSearchLength || !Guid.TryParse(customerCodeId, out var customerCode))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                return ApiRoute.Json(data.ProductCodes
                    .Where(x => x.Dto.Code.Contains(code.Trim(), StringComparison.OrdinalIgnoreCase) && !x.UnsupportedCustomerCodeIds.Contains(customerCode))
                    .OrderBy(x => x.Dto.Code).Take(MaxSearchResults).Select(x => x.Dto).ToList());
            }
        }

        /// <summary>
        /// The product's codes that the customer code may order (an empty list when none)
        /// </summary>
        private static IResult ByProduct(Store store, ProductCodesData data, string productId, string customerCodeId)
        {
            if (!Guid.TryParse(productId, out var product) || !Guid.TryParse(customerCodeId, out var customerCode))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                return ApiRoute.Json(data.ProductCodes
                    .Where(x => x.Dto.ProductId == product && !x.UnsupportedCustomerCodeIds.Contains(customerCode))
                    .Select(x => x.Dto).ToList());
            }
        }

        /// <summary>
        /// Of the codes posted, those the customer code may not order (unknown codes included)
        /// </summary>
        private static IResult Unsupported(Store store, ProductCodesData data, ApiRequest request)
        {
            var codes = request.Body<List<string>>();
            if (codes == null || !Guid.TryParse(request.Args[0], out var customerCode))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                return ApiRoute.Json(codes.Where(code =>
                {
                    var known = data.ProductCodes.FirstOrDefault(x => x.Dto.Code == code);
                    return known == null || known.UnsupportedCustomerCodeIds.Contains(customerCode);
                }).ToList());
            }
        }

        /// <summary>
        /// Prices per kg of the posted product code ids that have one for the user's country, customer code (url arg {0}) and
        /// factory ({1}), and the pricing strategy of the user's country
        /// </summary>
        private static IResult Prices(Store store, ProductCodesData data, ApiRequest request)
        {
            var ids = request.Body<List<Guid>>();
            if (ids == null || !Guid.TryParse(request.Args[1], out var factoryId))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                return ApiRoute.Json(new ProductCodePriceDto
                {
                    PricingStrategy = data.PricingStrategies.TryGetValue(request.User.User.Country.ToString(), out var strategy) ? strategy : PricingStrategy.NormalPricing,
                    ProductCodePrices = data.ProductCodes.Where(x => ids.Contains(x.Dto.Id))
                        .Select(x => new ProductCodePrice { ProductCode = x.Dto.Code, Price = x.PriceFor(request.User.User.Country, request.Args[0], factoryId) })
                        .Where(x => x.Price.HasValue).ToList()
                });
            }
        }
    }

    /// <summary>
    /// Seed/ProductCodes.json: the product codes with their prices and the customer codes that may not order them
    /// </summary>
    public class ProductCodesData
    {
        /// <summary>
        /// Country (VN, CAM) to its pricing strategy
        /// </summary>
        public Dictionary<string, PricingStrategy> PricingStrategies { get; set; } = new Dictionary<string, PricingStrategy>();

        public List<ProductCodeRecord> ProductCodes { get; set; }
    }

    public class ProductCodeRecord
    {
        public ProductCodeDto Dto { get; set; }

        public List<ProductCodePriceRecord> Prices { get; set; } = new List<ProductCodePriceRecord>();

        public List<Guid> UnsupportedCustomerCodeIds { get; set; } = new List<Guid>();

        /// <summary>
        /// The price per kg in the country's currency for the customer code at the factory: of the country's prices whose customer
        /// code and factory, where named, are these, the one naming the customer code first, then the factory; null when none
        /// </summary>
        public double? PriceFor(Country country, string customerCode, Guid factoryId)
            => Prices.Where(x => x.Country == country && (x.CustomerCode == null || x.CustomerCode == customerCode) && (x.FactoryId == null || x.FactoryId == factoryId))
                .OrderByDescending(x => (x.CustomerCode != null ? 2 : 0) + (x.FactoryId != null ? 1 : 0))
                .FirstOrDefault()?.Price;
    }

    /// <summary>
    /// A price per kg of a product code in a country's currency, for one customer code or factory where named
    /// </summary>
    public class ProductCodePriceRecord
    {
        public Country Country { get; set; }

        public string CustomerCode { get; set; }

        public Guid? FactoryId { get; set; }

        public double Price { get; set; }
    }
}
