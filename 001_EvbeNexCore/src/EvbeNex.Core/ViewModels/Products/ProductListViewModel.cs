/*
 * Lists one brand's products in pages of ConstVariables.NumberOfProductItemsPerLoad. Prepare
 * records the brand, loads the first page in the background and seeds DataModel with a brand-only
 * filter marked as reset. ScrollToBottomCommand appends pages, first from products cached on the
 * brand, then from the service, with _productIndex counting loaded products. RefreshCommand reruns
 * the active filter or reloads the first page.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvbeNex.Core.ViewModels.Products
{
    public class ProductListViewModel : ProductListBaseModel
    {
        #region Variables

        /// <summary>
        /// A value off a page boundary means the last page came back short, which stops further
        /// paging.
        /// </summary>
        private int _productIndex;
        private Brand _brand;

        private bool _isRefreshing;

        private MvxCommand _favoriteCommand;
        private MvxCommand _refreshCommand;
        private MvxCommand _scrollToBottomCommand;
		public ProductListViewModel(IProductService productService) : base(productService)
        {
        }
		#endregion

		#region properties
		public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }
        public MvxCommand FavoriteCommand => _favoriteCommand ?? (_favoriteCommand = new MvxCommand(OnFavoriteCommand));

        public MvxCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxCommand(OnRefreshCommand));

        public MvxCommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxCommand(OnScrollToBottomCommand));
		#endregion

		#region command methods
		/// <summary>
		/// Without a brand there is nothing to reload. FilterData is set only by a FilterMessage,
		/// not by Prepare, so a plain brand list takes the unfiltered path, which refetches
		/// favourites and the first page and resets _productIndex and the brand's cached products.
		/// </summary>
		private async void OnRefreshCommand()
        {
            IsRefreshing = true;

            if (_brand == null)
            {
                IsRefreshing = false;
                return;
            }

            if (this.FilterData != null)
            {
                // Get product per term search and filter
                await ProductService.GetProductFilter(this.FilterData);

                IsRefreshing = false;
                return;
            }

            try
            {
            this.DataModel.FavoriteProducts = await ProductService.GetAllFavorites();

            FavouriteAmount = DataModel.FavoriteProducts.Count;

            // Emptied before the fetch, so the view shows no items while loading.
            ProductItemViewModels = new ObservableCollection<ProductItemViewModel>();

            var products = await ProductService.GetProducstByRange(_brand.Id, 0, ConstVariables.NumberOfProductItemsPerLoad);
            _productIndex = products.Count;
            _brand.Products = products;

            ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(products.Select(product => new ProductItemViewModel(ProductService, product, GoToDetail)));
            
            }
            catch (Exception)
            { }
            finally
            {
			IsRefreshing = false;
            }
        }

        /// <summary>
        /// A user with the placeholder phone number or the Guest username gets a login-required
        /// message instead of the favourites page.
        /// </summary>
        private void OnFavoriteCommand()
        {
            if(DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
            {
                this.ChildMasterViewModel.ShowMessage(this.Strings["LoginRequired"]);
                return;
            }

            NavigationService.Navigate<ProductFavoriteViewModel>();
        }

        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        /// <summary>
        /// No paging while a filter that was not reset is active.
        /// </summary>
        private async void OnScrollToBottomCommand()
        {
            if (DataModel.FilterData != null && !DataModel.FilterData.WasReseted)
                return;

            // Appends run one at a time; a waiting scroll re-checks the index after the previous
            // append.
            await _lock.WaitAsync();
            try
            {
                // E.g. with a page size of 20, an index of 45 means the last page held 5 items, so
                // the list is complete.
                if (_productIndex % ConstVariables.NumberOfProductItemsPerLoad != 0)
                {
                    return;
                }

                List<ProductDto> nextItems = new List<ProductDto>();

                // The brand caches more than is shown: take the next slice, then fetch only what
                // the page lacks. E.g. page 20, index 20, 32 cached: if the slice holds 12, index
                // becomes 32 and 8 more are requested from offset 32.
                if (_brand != null && _brand.Products != null && _brand.Products.Count > _productIndex)
                {
                    nextItems = _brand.ProductsFromIndex(_productIndex, ConstVariables.NumberOfProductItemsPerLoad);
                    _productIndex += nextItems.Count;

                    if (_productIndex % ConstVariables.NumberOfProductItemsPerLoad != 0)
                    {
                        int diff = ConstVariables.NumberOfProductItemsPerLoad - (_productIndex % ConstVariables.NumberOfProductItemsPerLoad);

                        var products = await ProductService.GetProducstByRange(_brand.Id, _productIndex, diff);

                        if (products != null && products.Any())
                        {
                            _productIndex += products.Count;
                            nextItems.AddRange(products);
                        }
                    }

                    _brand.AddProducts(nextItems);
                }
                else if(_brand != null)
                {
                    nextItems = await ProductService.GetProducstByRange(_brand.Id, _productIndex, ConstVariables.NumberOfProductItemsPerLoad);
                    if(nextItems != null && nextItems.Any())
                    {
                        _brand.AddProducts(nextItems);
                        _productIndex += nextItems.Count;
                    }
                }

                var productsViewModel = nextItems.Select(product => new ProductItemViewModel(ProductService, product, GoToDetail));

                // Building a new collection from old and new items gives bindings one property
                // change.
                ProductItemViewModels = new ObservableCollection<ProductItemViewModel>((ProductItemViewModels ?? Enumerable.Empty<ProductItemViewModel>()).Concat(productsViewModel));
            }
            finally
            {
                _lock.Release();
            }
        }
		#endregion

		/// <summary>
		/// An empty brand id leaves the list and DataModel untouched. Otherwise the first page
		/// loads on a background task, while the selection and a brand-only FilterData with
		/// WasReseted true are set at once, so scrolling can page.
		/// </summary>
		public override void Prepare(Brand brand)
        {
            OldBrandName = BrandName = brand.Name.ToUpper();

            if (brand.Id != Guid.Empty)
            {
                _brand = brand;

                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var products = await ProductService.GetProducstByRange(_brand.Id, 0, ConstVariables.NumberOfProductItemsPerLoad);
                        _productIndex = products.Count;
                        ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(products.Select(product => new ProductItemViewModel(ProductService, product, GoToDetail)));

                    }
                    catch (Exception)
                    { }
                });

                DataModel.BrandSelected = _brand;
                DataModel.CategorySelected = null;

                DataModel.FilterData = new FilterData { BrandId = _brand.Id, WasReseted = true, OnlyFavourited = false };
            }
        }

        #region Overriden methods
        /// <summary>
        /// Hides the master page's cart, visit, customer and unread-answer icons on this list.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            this.ChildMasterViewModel.IsCartIconShown = false;
            this.ChildMasterViewModel.IsAddVisitIconShown = false;
            this.ChildMasterViewModel.IsAddCustomerIconShown = false;
            this.ChildMasterViewModel.IsUnreadAnswerIconShown = false;
        }

        protected override void UnRegisterEvent()
        {
            base.UnRegisterEvent();
        }

        #endregion
    }
}
