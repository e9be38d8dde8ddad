/*
 * Product catalog calls: brands, categories, subcategories and lower subcategories, products paged
 * by brand id with from and count, favorites, view counting, lookup by id, left-menu categories,
 * most-searched terms, titles and paged keyword search. GetProductFilter and
 * GetProductAdvanceFilter take a FilterData and return no value, unlike GetProductsFilter, which
 * returns the product list.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IProductService
    {
        Task<List<Brand>> GetAllBrand();
        Task<List<Category>> GetAllCategories();
        Task<List<SubCategory>> GetAllSubCategories();
        Task<List<LowerSubCategory>> GetAllLowerSubCategories();
        Task<List<ProductDto>> GetProducstByRange(Guid brandId, int from, int count);
        Task<List<ProductDto>> GetAllFavorites();
        Task GetProductFilter(FilterData filterData);
        Task<List<ProductDto>> GetProductsFilter(FilterData filterData);
        Task<bool> AddToFavorite(Guid productId);
        Task<bool> RemoveFavorite(Guid productId);
        Task AddViewNo(Guid productId);
        Task<ProductDto> GetProductById(Guid id);
        Task<List<Category>> GetCategoriesForLeftMenu();
        Task<List<string>> GetMostSearched();
        Task<List<string>> GetAllProductTitles();
        Task<List<ProductDto>> Search(string keyword, int page);
        Task GetProductAdvanceFilter(FilterData filterData);
    }
}
