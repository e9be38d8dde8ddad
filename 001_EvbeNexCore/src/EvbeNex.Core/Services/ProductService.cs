/*
 * Gives client-side access to the product catalogue API: brands, the category levels, favorites,
 * filtering, paging, search and view counting. Each method formats a ProductApiConfig URL, calls
 * ApiHelper and deserializes the body with JsonHelper. The plain list getters start from an empty
 * list, so a rejected response yields an empty list, whereas GetMostSearched, GetAllProductTitles
 * and Search return null. Two filter methods return nothing and instead store their result in the
 * shared DataModel.FilteredProducts and raise a DataModel event, so listeners read the list from
 * DataModel after the event.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using Newtonsoft.Json;
using StringContent = System.Net.Http.StringContent;

namespace EvbeNex.Core.Services
{
    public class ProductService : BaseService, IProductService
    {
        private readonly ProductApiConfig _config;

        public ProductService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new ProductApiConfig();
        }

        /// <summary>
        /// Returns the empty list when PreHandleResponse or response.Success fails. The same
        /// pattern serves the category, sub-category, lower sub-category and favorites getters
        /// below.
        /// </summary>
        public async Task<List<Brand>> GetAllBrand()
        {
            var brands = new List<Brand>();

            var response = await ApiHelper.Get(_config.GetAllBrands);

            if (PreHandleResponse(response) && response.Success)
            {
                brands = JsonHelper.Deserialize<List<Brand>>(response.RawContent);
            }

            return brands;
        }

        public async Task<List<Category>> GetAllCategories()
        {
            var categories = new List<Category>();

            var response = await ApiHelper.Get(_config.GetAllCategories);

            if (PreHandleResponse(response) && response.Success)
            {
                categories = JsonHelper.Deserialize<List<Category>>(response.RawContent);
            }

            return categories;
        }

        public async Task<List<SubCategory>> GetAllSubCategories()
        {
            var subCategories = new List<SubCategory>();

            var response = await ApiHelper.Get(_config.GetAllSubCategories);
            if (PreHandleResponse(response) && response.Success)
            {
                subCategories = JsonHelper.Deserialize<List<SubCategory>>(response.RawContent);
            }

            return subCategories;
        }

        public async Task<List<LowerSubCategory>> GetAllLowerSubCategories()
        {
            var lowerSubCategories = new List<LowerSubCategory>();

            var response = await ApiHelper.Get(_config.GetAllLowerSubCategories);
            if (PreHandleResponse(response) && response.Success)
            {
                lowerSubCategories = JsonHelper.Deserialize<List<LowerSubCategory>>(response.RawContent);
            }

            return lowerSubCategories;
        }

        public async Task<List<ProductDto>> GetAllFavorites()
        {
            var products = new List<ProductDto>();

            var response = await ApiHelper.Get(_config.GetAllFavorites);

            if (PreHandleResponse(response) && response.Success)
            {
                products = JsonHelper.Deserialize<List<ProductDto>>(response.RawContent);
            }

            return products;
        }

        /// <summary>
        /// Delivers its result through DataModel instead of a return value. On failure nothing is
        /// stored and no event fires, so the previous FilteredProducts stays in place.
        /// </summary>
        public async Task GetProductFilter(FilterData filterData)
        {
            var content = new StringContent(JsonHelper.Serialize(filterData), Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(_config.GetProductFilter, content);

            if (PreHandleResponse(response) && response.Success)
            {
                DataModel.FilteredProducts = JsonHelper.Deserialize<List<ProductDto>>(response.RawContent);
                // The event is raised after FilteredProducts is assigned, so handlers reading it
                // see the new list.
                DataModel.RaiseDataReceived(WsCommand.FilterProduct, ApiStatus.Success);
            }
        }

        /// <summary>
        /// Posts to the same GetProductFilter endpoint and writes the same FilteredProducts as
        /// GetProductFilter. Only the raised event differs: RaiseDataAdvanceSearchFilterReceived
        /// instead of RaiseDataReceived.
        /// </summary>
        public async Task GetProductAdvanceFilter(FilterData filterData)
        {
            var content = new StringContent(JsonHelper.Serialize(filterData), Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(_config.GetProductFilter, content);

            if (PreHandleResponse(response) && response.Success)
            {
                DataModel.FilteredProducts = JsonHelper.Deserialize<List<ProductDto>>(response.RawContent);
                DataModel.RaiseDataAdvanceSearchFilterReceived(WsCommand.FilterProduct, ApiStatus.Success);
            }
        }

        /// <summary>
        /// Sends the same request as GetProductFilter but returns the list directly and leaves
        /// DataModel untouched.
        /// </summary>
        public async Task<List<ProductDto>> GetProductsFilter(FilterData filterData)
        {
            var products = new List<ProductDto>();
            var content = new StringContent(JsonHelper.Serialize(filterData), Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(_config.GetProductFilter, content);

            if (PreHandleResponse(response) && response.Success)
            {
                products = JsonHelper.Deserialize<List<ProductDto>>(response.RawContent);
            }

            return products;
        }


        /// <summary>
        /// Posts with only the formatted URL. Returns true only when both response checks pass, and
        /// RemoveFavorite below works the same way.
        /// </summary>
        public async Task<bool> AddToFavorite(Guid productId)
        {
            var response = await ApiHelper.Post(string.Format(_config.AddToFavorite, productId));

            return PreHandleResponse(response) && response.Success;
        }

        public async Task<bool> RemoveFavorite(Guid productId)
        {
            var response = await ApiHelper.Post(string.Format(_config.RemoveFavorite, productId));

            return PreHandleResponse(response) && response.Success;
        }

        /// <summary>
        /// Passes brandId, from and count unchanged into placeholders 0, 1 and 2. No range checks
        /// happen here.
        /// </summary>
        public async Task<List<ProductDto>> GetProducstByRange(Guid brandId, int from, int count)
        {
            var products = new List<ProductDto>();

            var response = await ApiHelper.Get(string.Format(_config.GetProducstByRange, brandId, from, count));

            if (PreHandleResponse(response) && response.Success)
            {
                products = JsonHelper.Deserialize<List<ProductDto>>(response.RawContent);
            }

            return products;
        }

        /// <summary>
        /// The response is awaited but not inspected, so a failed call gives the caller no signal.
        /// </summary>
        public async Task AddViewNo(Guid productId)
        {
            await ApiHelper.Post(string.Format(_config.AddViewNo, productId));
        }

        /// <summary>
        /// Returns null when PreHandleResponse rejects the response. Unlike the list getters, this
        /// method does not consult response.Success.
        /// </summary>
        public async Task<ProductDto> GetProductById(Guid id)
        {
            ProductDto product = null;

            var response = await ApiHelper.Get(string.Format(_config.GetProductById, id));

            if (PreHandleResponse(response))
            {
                product = JsonHelper.Deserialize<ProductDto>(response.RawContent);
            }

            return product;
        }

        public async Task<List<Category>> GetCategoriesForLeftMenu()
        {
            var categories = new List<Category>();

            var response = await ApiHelper.Get(_config.GetCategoriesForLeftMenu);
            if (PreHandleResponse(response) && response.Success)
            {
                categories = JsonHelper.Deserialize<List<Category>>(response.RawContent);
            }

            return categories;
        }

        /// <summary>
        /// Returns null rather than an empty list on rejection; GetAllProductTitles and Search
        /// share this contract.
        /// </summary>
        public async Task<List<string>> GetMostSearched()
        {
            var response = await ApiHelper.Get(_config.GetMostSearched);
            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<List<string>>(response.RawContent);
            }

            return null;
        }

        public async Task<List<string>> GetAllProductTitles()
        {
            var response = await ApiHelper.Get(_config.GetAllProductTitles);
            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<List<string>>(response.RawContent);
            }

            return null;
        }

        public async Task<List<ProductDto>> Search(string keyword, int page)
        {
            // A null keyword is sent as an empty string. Uri.EscapeDataString percent-encodes the
            // keyword, so "red cup" goes out as "red%20cup".
            var response = await ApiHelper.Get(string.Format(_config.Search, Uri.EscapeDataString(keyword ?? string.Empty), page));
            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<List<ProductDto>>(response.RawContent);
            }

            return null;
        }
    }
}
