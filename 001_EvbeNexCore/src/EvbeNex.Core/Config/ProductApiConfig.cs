/*
 * Holds the relative urls of the product, brand, category and favorite endpoints, each made by
 * putting a route after one shared prefix. Each {n} is a format slot that the caller fills in
 * order.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for products, brands and categories
    /// </summary>
    public class ProductApiConfig
    {
        private const string Base = "api/product/";

        public string GetAllBrands => Base + "getallbrands";
        public string GetAllCategories => Base + "getallcategories";
        public string GetAllSubCategories => Base + "getallsubcategories";
        public string GetAllLowerSubCategories => Base + "getalllowersubcategories";
        public string GetCategoriesForLeftMenu => Base + "getcategoriesforleftmenu";
        public string GetAllFavorites => Base + "getallfavorites";
        /// <summary>
        /// One slot, the product id. The remove route below takes the same value.
        /// </summary>
        public string AddToFavorite => Base + "addtofavorite?productid={0}";
        public string RemoveFavorite => Base + "removefavorite?productid={0}";
        public string GetProductFilter => Base + "getproductfilter";
        /// <summary>
        /// Three slots in order: brand id, the index to start from, and the number of products.
        /// </summary>
        public string GetProducstByRange => Base + "getproducstbyrange?brandid={0}&from={1}&count={2}";
        public string GetProductById => Base + "getproductbyid?id={0}";
        public string AddViewNo => Base + "addviewno?productid={0}";
        public string GetMostSearched => Base + "getmostsearched";
        public string GetAllProductTitles => Base + "getallproducttitles";
        /// <summary>
        /// Two slots, keyword and page. Unlike the news search it has no language slot.
        /// </summary>
        public string Search => Base + "search?keyword={0}&page={1}";
    }
}
