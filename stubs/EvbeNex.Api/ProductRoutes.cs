// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// ProductApiConfig: brands, categories, products by brand, filter and keyword search, favourites, views
    /// </summary>
    public static class ProductRoutes
    {
        private const int SearchPageSize = 10;
        private const int MostSearchedCount = 5;

        public static void Map(WebApplication app, Store store)
        {
            var config = new ProductApiConfig();
            var data = Store.LoadSeed<ProductsData>("Products");

            app.MapApi("GET", config.GetAllBrands, false, store, request => Read(store, () => data.Brands.Where(x => x.IsVisible).ToList()));
            app.MapApi("GET", config.GetAllCategories, false, store, request => Read(store, () => data.Categories.Where(x => x.IsVisible).ToList()));
            app.MapApi("GET", config.GetAllSubCategories, false, store, request => Read(store, () => data.SubCategories));
            app.MapApi("GET", config.GetAllLowerSubCategories, false, store, request => Read(store, () => data.LowerSubCategories.Where(x => x.IsVisible).ToList()));
            app.MapApi("GET", config.GetCategoriesForLeftMenu, false, store, request => Read(store, () => CategoriesWithSubs(data)));
            app.MapApi("GET", config.GetAllProductTitles, false, store, request => Read(store, () => data.Products.Select(x => x.Name).ToList()));
            app.MapApi("GET", config.GetMostSearched, false, store, request => Read(store,
                () => data.SearchCounts.OrderByDescending(x => x.Value).Take(MostSearchedCount).Select(x => x.Key).ToList()));
            app.MapApi("GET", config.GetAllFavorites, true, store, request => Read(store,
                () => data.Products.Where(x => data.IsFavourite(request.User, x.Id)).Select(x => data.DtoOf(x, request.User)).ToList()));
            app.MapApi("POST", config.AddToFavorite, true, store, request => SetFavourite(store, data, request, true));
            app.MapApi("POST", config.RemoveFavorite, true, store, request => SetFavourite(store, data, request, false));
            app.MapApi("GET", config.GetProducstByRange, false, store, request => ByRange(store, data, request));
            app.MapApi("GET", config.GetProductById, false, store, request => ById(store, data, request));
            app.MapApi("POST", config.AddViewNo, false, store, request => AddViewNo(store, data, request.Args[0]));
            app.MapApi("POST", config.GetProductFilter, false, store, request => Filter(store, data, request));
            app.MapApi("GET", config.Search, false, store, request => Search(store, data, request));
        }

        private static IResult Read<T>(Store store, Func<T> read)
        {
            lock (store.Lock)
            {
                return ApiRoute.Json(read());
            }
        }

        private static List<Category> CategoriesWithSubs(ProductsData data)
        {
            return data.Categories.Where(x => x.IsVisible).Select(x => new Category
            {
                Id = x.Id,
                Name = x.Name,
                Icon = x.Icon,
                IsVisible = x.IsVisible,
                SubCategories = data.SubCategories.Where(s => s.CategoryId == x.Id).ToList()
            }).ToList();
        }

        /// <summary>
        /// 400 for a malformed id, 404 for an unknown product; adding twice or removing what is not there changes nothing
        /// </summary>
        private static IResult SetFavourite(Store store, ProductsData data, ApiRequest request, bool favourite)
        {
            if (!Guid.TryParse(request.Args[0], out var productId))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                if (data.Products.All(x => x.Id != productId))
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                var userId = request.User.User.Id;
                if (!data.Favourites.TryGetValue(userId, out var ids))
                {
                    data.Favourites[userId] = ids = new List<Guid>();
                }

                ids.Remove(productId);
                if (favourite)
                {
                    ids.Add(productId);
                }

                return Results.Ok();
            }
        }

        /// <summary>
        /// The brand's products from index "from", at most "count"; 400 for malformed or negative numbers, 404 for an unknown brand
        /// </summary>
        private static IResult ByRange(Store store, ProductsData data, ApiRequest request)
        {
            if (!Guid.TryParse(request.Args[0], out var brandId) || !int.TryParse(request.Args[1], out var from) ||
                !int.TryParse(request.Args[2], out var count) || from < 0 || count < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                if (data.Brands.All(x => x.Id != brandId))
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                return ApiRoute.Json(data.Products.Where(x => x.BrandId == brandId).Skip(from).Take(count).Select(x => data.DtoOf(x, request.User)).ToList());
            }
        }

        /// <summary>
        /// The product with its lower sub-category, sub-category and category
        /// </summary>
        private static IResult ById(Store store, ProductsData data, ApiRequest request)
        {
            if (!Guid.TryParse(request.Args[0], out var id))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                var product = data.Products.FirstOrDefault(x => x.Id == id);
                if (product == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                var dto = data.DtoOf(product, request.User);
                dto.LowerSubCategory = Copy(data.LowerSubCategories.FirstOrDefault(x => x.Id == product.LowerSubCategoryId));
                if (dto.LowerSubCategory != null)
                {
                    dto.LowerSubCategory.SubCategory = Copy(data.SubCategories.FirstOrDefault(x => x.Id == dto.LowerSubCategory.SubCategoryId));
                    if (dto.LowerSubCategory.SubCategory != null)
                    {
                        dto.LowerSubCategory.SubCategory.Category = Copy(data.Categories.FirstOrDefault(x => x.Id == dto.LowerSubCategory.SubCategory.CategoryId));
                    }
                }

                return ApiRoute.Json(dto);
            }
        }

        private static IResult AddViewNo(Store store, ProductsData data, string productId)
        {
            if (!Guid.TryParse(productId, out var id))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                if (data.Products.All(x => x.Id != id))
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                data.ViewNumbers[id] = data.ViewNumbers.TryGetValue(id, out var views) ? views + 1 : 1;
                return Results.Ok();
            }
        }

        /// <summary>
        /// Products matching every condition set in the FilterData (an empty id or name sets none); 400 without a body
        /// </summary>
        private static IResult Filter(Store store, ProductsData data, ApiRequest request)
        {
            var filter = request.Body<FilterData>();
            if (filter == null)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                var products = data.Products.Where(x =>
                    (string.IsNullOrWhiteSpace(filter.Name) || Matches(x.Name, filter.Name)) &&
                    (filter.BrandId == Guid.Empty || x.BrandId == filter.BrandId) &&
                    (filter.LowerSubCategoryId == Guid.Empty || x.LowerSubCategoryId == filter.LowerSubCategoryId) &&
                    (filter.SubCategoryId == Guid.Empty || data.SubCategoryIdOf(x) == filter.SubCategoryId) &&
                    (filter.CategoryId == Guid.Empty || data.CategoryIdOf(x) == filter.CategoryId) &&
                    (!filter.OnlyFavourited || data.IsFavourite(request.User, x.Id)));
                return ApiRoute.Json(products.Select(x => data.DtoOf(x, request.User)).ToList());
            }
        }

        /// <summary>
        /// Page "page" (from 0, 10 a page) of the products whose name, description or brand holds the keyword, tones ignored;
        /// the keyword counts towards the most searched ones. 400 for an empty keyword or a bad page
        /// </summary>
        private static IResult Search(Store store, ProductsData data, ApiRequest request)
        {
            var keyword = request.Args[0]?.Trim();
            if (string.IsNullOrEmpty(keyword) || !int.TryParse(request.Args[1], out var page) || page < 0)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                if (page == 0)
                {
                    var key = keyword.ToLower();
                    data.SearchCounts[key] = data.SearchCounts.TryGetValue(key, out var times) ? times + 1 : 1;
                }

                var products = data.Products.Where(x => Matches(x.Name, keyword) || Matches(x.Description, keyword) ||
                    Matches(data.Brands.FirstOrDefault(b => b.Id == x.BrandId)?.Name, keyword));
                return ApiRoute.Json(products.Skip(page * SearchPageSize).Take(SearchPageSize).Select(x => data.DtoOf(x, request.User)).ToList());
            }
        }

        private static bool Matches(string text, string keyword)
            => text != null && text.ToLower().ToVietnameseNoTones().Contains(keyword.ToLower().ToVietnameseNoTones());

        private static T Copy<T>(T value) => value == null ? value : JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
    }

    /// <summary>
    /// Seed/Products.json: the catalogue, each user's favourites and the keywords searched so far
    /// </summary>
    public class ProductsData
    {
        public List<Brand> Brands { get; set; }

        public List<Category> Categories { get; set; }

        public List<SubCategory> SubCategories { get; set; }

        public List<LowerSubCategory> LowerSubCategories { get; set; }

        public List<ProductDto> Products { get; set; }

        /// <summary>
        /// User id to the ids of the products they marked
        /// </summary>
        public Dictionary<Guid, List<Guid>> Favourites { get; set; } = new Dictionary<Guid, List<Guid>>();

        /// <summary>
        /// Keyword (lower case) to the number of searches for it
        /// </summary>
        public Dictionary<string, int> SearchCounts { get; set; } = new Dictionary<string, int>();

        [JsonIgnore]
        public Dictionary<Guid, int> ViewNumbers { get; } = new Dictionary<Guid, int>();

        public bool IsFavourite(Account user, Guid productId)
            => user != null && Favourites.TryGetValue(user.User.Id, out var ids) && ids.Contains(productId);

        public Guid SubCategoryIdOf(ProductDto product)
            => LowerSubCategories.FirstOrDefault(x => x.Id == product.LowerSubCategoryId)?.SubCategoryId ?? Guid.Empty;

        public Guid CategoryIdOf(ProductDto product)
        {
            var subCategoryId = SubCategoryIdOf(product);
            return SubCategories.FirstOrDefault(x => x.Id == subCategoryId)?.CategoryId ?? Guid.Empty;
        }

        /// <summary>
        /// A copy of the product as the user sees it (IsFavourited is theirs)
        /// </summary>
        public ProductDto DtoOf(ProductDto product, Account user)
        {
            var dto = JsonConvert.DeserializeObject<ProductDto>(JsonConvert.SerializeObject(product));
            dto.IsFavourited = IsFavourite(user, product.Id);
            return dto;
        }
    }
}
