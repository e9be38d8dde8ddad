/*
 * Builds a product row of at most five product items, taken from a given brand's products or, when
 * no brand is passed, from the cached favorite products, and offers an "all" command that leads to
 * the full list. The constructor fills ProductItemViewModels once. BrandName and OnAllCommand both
 * branch on whether a brand was stored, so the heading and the "all" destination match the source
 * of the items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.DataModels;
using MvvmCross.Commands;
using I18NPortable;
using EvbeNex.Core.Constants;
using EvbeNex.Core.ViewModels.Products;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Product item view model
    /// </summary>
    public class ProductMainItemViewModel  : BaseItemViewModel
    {
        private Brand _brand;
        private IProductService _productService;
        private ObservableCollection<ProductItemViewModel> _productItemViewModels;

        public ProductMainItemViewModel(IProductService productService, Brand brand = null)
        {
            _productService = productService;
            this.IsLargeColumn = false;
            
            if (brand != null)
            {
                _brand = brand;

                if (brand.Products != null)
                {
                    // Take comes after a lazy Select, so view models are built only for the first
                    // five products; a brand with eight products yields five items. A null product
                    // list leaves ProductItemViewModels null.
                    ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(
                        brand.Products.Select(product => new ProductItemViewModel(productService, product)).Take(5).ToList());
                }
            }
            else
            {
                // Without a brand the row shows favorites, and a null favorites list likewise
                // leaves the collection null.
                if (DataModel.FavoriteProducts != null)
                {
                    ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(DataModel.FavoriteProducts.Select(product => new ProductItemViewModel(productService, product)).Take(5).ToList());
                }
            }
            
            this.AllCommand = new MvxCommand(OnAllCommand);
        }

        public MvxCommand AllCommand { get; private set; }

        public string All => Strings[LanguageKeys.All];
        public string BrandName => _brand != null ? _brand.Name.ToUpper() : Strings[LanguageKeys.ProductFavorite].ToUpper();
        
        public ObservableCollection<ProductItemViewModel> ProductItemViewModels
        {
            get { return this._productItemViewModels; }
            set { this.SetProperty(ref _productItemViewModels, value); }
        }

        private bool _isLargeColumn;

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsLargeColumn
        {
            get { return _isLargeColumn; }
            set {
                _isLargeColumn = value;
                RaisePropertyChanged(() => IsLargeColumn);
            }
        }

        protected void OnAllCommand()
        {
            if (_brand == null)
            {
                this.NavigationService.Navigate<ProductFavoriteViewModel>();
                return;
            }
            
            this.NavigationService.Navigate<ProductListViewModel, Brand>(this._brand);
        }

        /// <summary>
        /// Tapping the row itself does nothing; only AllCommand navigates.
        /// </summary>
        protected override void OnItemClick()
        {
            //Do nothing
        }
    }
}
