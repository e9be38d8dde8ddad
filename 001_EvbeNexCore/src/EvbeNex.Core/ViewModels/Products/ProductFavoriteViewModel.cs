/*
 * Lists the user's favourite products using ProductListBaseModel's item and filter machinery. The
 * constructor puts the shared filter into favourites-only mode and resets brand and category
 * selection. Init starts a background fetch of all favourites into item view models. Refresh
 * either reruns the product filter when FilterData is set or reloads the favourites into DataModel
 * and the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Commands;
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Products
{
    public class ProductFavoriteViewModel : ProductListBaseModel
    {
        private bool _isRefreshing;
        private MvxCommand _refreshCommand;
        /// <summary>
        /// Raises change on every set, even when the value is unchanged.
        /// </summary>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public MvxCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxCommand(OnRefreshCommand));

        /// <summary>
        /// The base list's filter items must include a Brand entry; it is reset to Guid.Empty and
        /// "All" to match the cleared selection.
        /// </summary>
        public ProductFavoriteViewModel(IProductService productService) : base(productService)
        {
            IsFilterFavorite = true;
            DataModel.FilterData = new FilterData() {OnlyFavourited = true};
            DataModel.BrandSelected = null;
            DataModel.CategorySelected = null;
            FilterItemViewModels.FirstOrDefault(i => i.FilterItemType == ProductFilterType.Brand).FilterId = Guid.Empty;
            FilterItemViewModels.FirstOrDefault(i => i.FilterItemType == ProductFilterType.Brand).FilterValue = "All";
        }
        public void Init()
        {
            GetData();
        }
        /// <summary>
        /// The title is set at once. The fetch runs in a started task that is not awaited, so Init
        /// returns before ProductItemViewModels is replaced. A null result gives an empty
        /// collection.
        /// </summary>
        private void GetData()
        {
            OldBrandName = BrandName = Strings["ProductFavorite"].ToUpper();
            try
            {
                Task.Factory.StartNew(async () =>
                {
                    var rs = await ProductService.GetAllFavorites();

                    if (rs != null)
                    {
                        ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(
                            rs.Select(product => new ProductItemViewModel(ProductService, product))
                        );
                    }
                    else
                    {
                        ProductItemViewModels = new ObservableCollection<ProductItemViewModel>();
                    }
                });
            }
            catch (AggregateException ae)
            {
                //ignore and continue
            }
        }

        /// <summary>
        /// When FilterData is set, this only awaits GetProductFilter and clears IsRefreshing even
        /// if that throws. The favourites reload below does not run in that case.
        /// </summary>
        private async void OnRefreshCommand()
        {
            IsRefreshing = true;
            if (FilterData != null)
            {
                try
                {
                    await ProductService.GetProductFilter(FilterData);
                }
                finally
                {
                    IsRefreshing = false;
                }
                return;
            }

            // load products.
            DataModel.FavoriteProducts = await ProductService.GetAllFavorites();
            // 0 when the fetch returned null.
            FavouriteAmount = DataModel.FavoriteProducts?.Count ?? 0;

            if (DataModel.FavoriteProducts != null)
            {
                ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(
                    DataModel.FavoriteProducts.Select(product => new ProductItemViewModel(ProductService, product)));
            }
            else
            {
                ProductItemViewModels = new ObservableCollection<ProductItemViewModel>();
            }

            IsRefreshing = false;
        }
    }
}
