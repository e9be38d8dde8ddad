/*
 * Wraps one product for a list row and exposes its name, description, brand, thumbnail address and
 * favourite flag for binding. The favourite command asks the product service to add or remove the
 * favourite. It then copies a success into the product's own flag, the shared favourites list in
 * DataModel, an on-screen message and a published ChangeProductFavoriteMessage. Tapping the row
 * runs the optional callback and then opens the product details screen with the product id.
 */
using System;
using System.Linq;
using System.Threading;
using EvbeNex.Core.Constants;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Shared.Models;
using I18NPortable;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Product item view model
    /// </summary>
    public class ProductItemViewModel  : BaseItemViewModel
    {
        /// <summary>
        /// Single-slot gate that runs favourite toggles one at a time. A second tap waits until the
        /// first finishes, so it reads the already flipped IsFavorite instead of sending the same
        /// request again.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private ProductDto _product;
        private IProductService _productService;
        private Action _clicked;
        public Action IsFavoriteSelected;
        public ProductDto Product => this._product;
        private bool _isFavorite;

        public ProductItemViewModel(IProductService productService,  ProductDto product, Action clicked = null)
        {
            _clicked = clicked;
            _product = product;
            _productService = productService;
            // The local flag starts from the value already on the product and is afterwards
            // changed only by the favourite command.
            _isFavorite = _product.IsFavourited;

            this.FavoriteCommand = new MvxCommand(OnFavoriteCommand);
        }

        public MvxCommand FavoriteCommand { get; private set; }

        public string ImagePath
        {
            // A null or empty Thumb yields an empty string rather than a bare base address.
            get => !string.IsNullOrEmpty(_product.Thumb)
            ? $"https://cms.portal.example/{_product.Thumb}"
            : "";
        }

        public string ProductName => this._product.Name;
        public string ProductDescription => _product.Description;

        public string BrandName => DataModel.GetBrandById(_product.BrandId).Name;

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                _isFavorite = value;
                RaisePropertyChanged(() => IsFavorite);
            }
        }

        private async void OnFavoriteCommand()
        {
            await _lock.WaitAsync();
            try
            {
                // A user matching either fixed value gets the login-required message and no
                // service call. This early return also skips IsFavoriteSelected, while the finally
                // block still releases the lock.
                if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
                {
                    MasterViewModel.Instance.ShowMessage(Strings[LanguageKeys.LoginRequired]);
                    return;
                }

                bool result;
                if (this.IsFavorite)
                {
                    // The current flag picks the direction: a favourite is removed, and anything
                    // else is added.
                    result = await this._productService.RemoveFavorite(_product.Id);
                }
                else
                {
                    result = await this._productService.AddToFavorite(_product.Id);
                }

                if (result)
                {
                    // The shared list is loaded only here, after the server change, so a freshly
                    // fetched list may already contain this product. The Any check below keeps it
                    // from being added twice.
                    if (DataModel.FavoriteProducts == null)
                    {
                        DataModel.FavoriteProducts = await _productService.GetAllFavorites();
                    }

                    // The flag flips only after a successful service call and keeps its old value
                    // on failure.
                    IsFavorite = !IsFavorite;

                    //Update data
                    _product.IsFavourited = IsFavorite;
                    if (IsFavorite)
                    {
                        if (!DataModel.FavoriteProducts.Any(p => p.Id == _product.Id))
                        {
                            DataModel.FavoriteProducts.Add(_product);
                        }
                    }
                    else
                    {
                        DataModel.FavoriteProducts.Remove(DataModel.FavoriteProducts.FirstOrDefault(p => p.Id == _product.Id));
                    }

                    MasterViewModel.Instance.ShowMessage(IsFavorite ? Strings[LanguageKeys.AddedToFavorite] : Strings[LanguageKeys.RemovedFromFavorite]);

                    SendChangeFavoriteMessage();
                }
                else
                {
                    MasterViewModel.Instance.ShowMessage(Strings[LanguageKeys.ErrorOccurred]);
                }

                // Raised after both success and failure, but never on the login-required path.
                IsFavoriteSelected?.Invoke();
            }
            finally
            {
                _lock.Release();
            }
        }

        private void SendChangeFavoriteMessage()
        {
            var msg = new ChangeProductFavoriteMessage(this, this._product.Id, IsFavorite);
            Messenger.Publish(msg);
        }

        /// <summary>
        /// A row without a product does nothing. Otherwise the callback runs before navigation to
        /// the details screen starts.
        /// </summary>
        protected override void OnItemClick()
        {
            if (this._product == null)
            {
                return;
            }

            if (_clicked != null)
            {
                _clicked();
            }
            
            this.NavigationService.Navigate<ProductDetailsViewModel, Guid>(this._product.Id);
        }
    }
}
