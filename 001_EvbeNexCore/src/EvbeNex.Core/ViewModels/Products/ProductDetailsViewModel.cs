/*
 * Shows one product's details and lets the user add it to an order, toggle it as a favourite,
 * share it, ask for support and open its images full screen. Prepare loads the product by id,
 * fills in missing category links from DataModel, sets the favourite state, starts a view-count
 * call without waiting, raises change for every computed property and then builds the image paths.
 * Most getters read the loaded _product and fall back to empty text until it exists. Adding to an
 * order runs guest, permission and customer-code checks, then fetches the product codes and opens
 * a popup. Each returned delivery-date line is accumulated into the shared DataModel.OrderModel.
 * Favourite toggles run one at a time under a semaphore and keep DataModel.FavoriteProducts and
 * messenger subscribers in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Plugin.Share;
using Plugin.Share.Abstractions;
using ShareMessage = Plugin.Share.Abstractions.ShareMessage;

namespace EvbeNex.Core.ViewModels.Products
{
    /// <summary>
    /// Navigated to with a product id, which arrives in Prepare.
    /// </summary>
    public class ProductDetailsViewModel : ChildDetailViewModel<Guid>
    {
        /// <summary>
        /// Joined to each product image Path by plain concatenation in ImagePath1 to ImagePath3.
        /// </summary>
        private const string ImageBaseUrl = "https://cms.example/";

        /// <summary>
        /// Assigned only in Prepare and null until then, or if the service returns null. The share,
        /// favourite and image handlers read it directly, so they rely on Prepare having loaded it.
        /// </summary>
        private ProductDto _product;

        private readonly IProductService _productService;
        private readonly IProductCodeService _productCodeService;
        private readonly IAccountService _accountService;
        private MvxCommand _addToOrderCommand;
        private MvxCommand _shareCommand;
        private MvxCommand _favouriteCommand;
        private MvxCommand _supportCommand;
        private MvxCommand _image1ClickCommand;
        private MvxCommand _image2ClickCommand;
        private MvxCommand _image3ClickCommand;
        private readonly ICustomerCodeService _customerCodeService;

        private string _favorite;
        private bool _isFavorite;
        private string[] _imagePaths;
        private int _imagesQuantity;
        private string _popupImagePath1;
        private string _popupImagePath2;
        private string _popupImagePath3;
        private bool _isImage1Shown;
        private bool _isImage2Shown;
        private bool _isImage3Shown;
        private string _fullscreenImageTitle;
        private string _fullscreenImageDescription;
        /// <summary>
        /// A new command is built on every read, unlike the cached commands below. Its int argument
        /// is the zero-based image index passed to OnDetailImageClicked.
        /// </summary>
        public MvxCommand<int> DetailImageClickCommand => new MvxCommand<int>(OnDetailImageClicked);
        /// <summary>
        /// Created on first read and cached in the backing field, so bindings always get the same
        /// instance.
        /// </summary>
        public MvxCommand AddToOrderCommand => _addToOrderCommand ?? (_addToOrderCommand = new MvxCommand(OnAddProductToOrderCommand));
        public MvxCommand ShareCommand => _shareCommand ?? (_shareCommand = new MvxCommand(OnShareCommand));
        public MvxCommand FavouriteCommand => _favouriteCommand ?? (_favouriteCommand = new MvxCommand(OnFavouriteCommand));
        public MvxCommand SupportCommand => _supportCommand ?? (_supportCommand = new MvxCommand(OnSupportCommand));
        public MvxCommand Image1ClickCommand => _image1ClickCommand ?? (_image1ClickCommand = new MvxCommand(OnImage1Clicked));
        public MvxCommand Image2ClickCommand => _image2ClickCommand ?? (_image2ClickCommand = new MvxCommand(OnImage2Clicked));
        public MvxCommand Image3ClickCommand => _image3ClickCommand ?? (_image3ClickCommand = new MvxCommand(OnImage3Clicked));
        /// <summary>
        /// The session counts as a guest when either the fixed placeholder phone number or the
        /// username "Guest" matches. A null CurrentUser gives false, because both sides then
        /// compare null with a string.
        /// </summary>
        private bool _isLoginAsGuest => DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest";
        /// <summary>
        /// Fills the template with DeeplinkType.Products, an empty second argument and the product
        /// id. String.Format writes a null id as empty text.
        /// </summary>
        private string ShareUrl => String.Format(ConstVariables.ShareUrlTemplate, DeeplinkType.Products, "", _product?.Id);

        public ProductDetailsViewModel(IProductService productService, IProductCodeService productCodeService, ICustomerCodeService customerCodeService, IAccountService accountService)
        {
            _productService = productService;
            _productCodeService = productCodeService;
            _customerCodeService = customerCodeService;
            _accountService = accountService;
        }

        /// <summary>
        /// Refreshes the title, cart icon visibility and badge count each time the view becomes
        /// active, so items added on other screens are counted.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.UpdateTitle("ProductDetail", true);
            ChildMasterViewModel.IsCartIconShown = DataModel.CurrentUser.AllowOrder;
            ChildMasterViewModel.NumberOfOrderedProduct = DataModel.OrderModel.NumberOfProductCode;
        }

        /// <summary>
        /// Each failed check shows a message and stops, in this order: guest, ordering not allowed,
        /// no customer code, no product codes.
        /// </summary>
        private async void OnAddProductToOrderCommand()
        {
            if (_isLoginAsGuest)
            {
                ChildMasterViewModel.ShowMessage(Strings["LoginRequired"]);
                return;
            }

            if (!DataModel.CurrentUser.AllowOrder)
            {
                ChildMasterViewModel.ShowMessage(Strings["ProRequired"]);
                return;
            }

            // Returns null when the customer-code request is not OK or the selection popup gives
            // no code.
            var selectedCustomerCode = await GetSelectedCustomerCode();
            if (selectedCustomerCode is null)
            {
                ChildMasterViewModel.ShowMessage(Strings["SelectCustomerCodeBeforeAddProductToOrder"]);
                return;
            }

            // Must be set before the popup call below, which reads AddedDaysForRDD from
            // DataModel.OrderModel.CustomerCode.
            DataModel.OrderModel.CustomerCode = selectedCustomerCode;

            ChildMasterViewModel.ShowIndicator();
            // Product codes are fetched per product and per selected customer code.
            var productCodes = await _productCodeService.GetProductCodesByProductId(_product.Id, selectedCustomerCode.Id);
            ChildMasterViewModel.HideIndicator();

            if (productCodes == null || !productCodes.Any())
            {
                ChildMasterViewModel.ShowMessage(Strings["NoProductCodeAvailable"]);
                return;
            }

            // A null result, or one with no delivery-date items, leaves the order unchanged and
            // shows no message.
            var orderedProduct = await NavigationService.Navigate<PopupAddProductFromDetailViewModel, OrderPopupModel, OrderedProduct>(
                new OrderPopupModel(productCodes, DataModel.OrderModel.CustomerCode.AddedDaysForRDD, selectedCustomerCode.Id));
            if (orderedProduct?.RequestedDeliveryDateItems != null && orderedProduct.RequestedDeliveryDateItems.Any())
            {
                foreach (var item in orderedProduct.RequestedDeliveryDateItems)
                {
                    // One accumulate call runs per requested date, with a missing weight sent as 0
                    // and a missing date as default(DateTime). For example, items (D1, 5) and (D2,
                    // 3) make two calls for the same product code.
                    DataModel.OrderModel.AccumulateOrderItemLine(orderedProduct.ProductCode.Id, orderedProduct.ProductCode.Code, orderedProduct.ProductCode.OrderType,
                        orderedProduct.UnitPrice, orderedProduct.ProductCode.Weight ?? 0, item.RequestedDeliveryDate.GetValueOrDefault(), item.Quantity);
                }

                // Stock is recorded against the product code text only when the popup returned a
                // value.
                if (orderedProduct.Stock.HasValue)
                {
                    DataModel.OrderModel.AddStockItem(orderedProduct.ProductCode.Code, orderedProduct.Stock.Value);
                }

                // The badge is refreshed after the lines are added, using the order's product-code
                // count.
                ChildMasterViewModel.NumberOfOrderedProduct = DataModel.OrderModel.NumberOfProductCode;
                ChildMasterViewModel.ShowMessage(Strings["ProductAddedToOrder"]);
            }
        }

        /// <summary>
        /// The image count comes from the highest non-empty path. With two images, ImagePath3 is
        /// null, so the count is 2, images 1 and 2 are shown and popup paths 1 and 2 are set. With
        /// one image, only the count and PopupImagePath1 are set and the shown flags keep their
        /// values.
        /// </summary>
        private void InitImagePaths()
        {
            ImagePaths = new[]
            {
                ImagePath1, ImagePath2, ImagePath3
            };

            if (!string.IsNullOrEmpty(ImagePath3))
            {
                ImagesQuantity = 3;
                IsImage2Shown = true;
                IsImage3Shown = true;
                IsImage1Shown = true;
                PopupImagePath1 = ImagePaths[0];
                PopupImagePath2 = ImagePaths[1];
                PopupImagePath3 = ImagePaths[2];
            }
            else if (!string.IsNullOrEmpty(ImagePath2))
            {
                ImagesQuantity = 2;
                IsImage2Shown = true;
                IsImage1Shown = true;
                PopupImagePath1 = ImagePaths[0];
                PopupImagePath2 = ImagePaths[1];
            }
            else if (!string.IsNullOrEmpty(ImagePath1))
            {
                ImagesQuantity = 1;
                PopupImagePath1 = ImagePaths[0];
            }
        }

        /// <summary>
        /// Fire-and-forget: the started task is not awaited, so Prepare continues without waiting
        /// for the view-count call.
        /// </summary>
        private void AddViewNo()
        {
            if (_product != null)
            {
                try
                {
                    Task.Factory.StartNew(async () =>
                    {
                        await _productService.AddViewNo(_product.Id);
                    });
                }
                catch (AggregateException ae)
                {
                    //ignore and continue
                }
            }
        }

        public string ProductDetailTitle
        {
            get { return Strings["ProductDetail"].ToUpper(); }
        }

        public string ProductShare
        {
            get { return Strings["ProductShare"]; }
        }

        public string Support
        {
            get { return Strings["Support"]; }
        }

        /// <summary>
        /// Looked up by BrandId in the brands cached on DataModel; this is null when no brand
        /// matches.
        /// </summary>
        public string BrandName
        {
            get
            {
                if (_product != null)
                {
                    return DataModel.GetBrandById(_product.BrandId)?.Name.ToUpper();
                }

                return "";
            }
        }

        /// <summary>
        /// Walks the LowerSubCategory chain that Prepare fills in. Any missing link yields null
        /// rather than empty text.
        /// </summary>
        public string Category
        {   
            get
            {
                if (_product != null)
                {
                    return _product.LowerSubCategory?.SubCategory?.Category?.Name?.ToUpper();
                }

                return "";
}
        }

        /// <summary>
        /// Same chain as Category, one level lower.
        /// </summary>
        public string SubCategory
        {
            get
            {
                if (_product != null)
                {
                    return _product.LowerSubCategory?.SubCategory?.Name?.ToUpper();
                }

                return "";
            }
        }

        public string LowerSubCategory
        {
            get
            {
                if (_product != null)
                {
                    return _product.LowerSubCategory?.Name?.ToUpper();
                }

                return "";
            }
        }

        /// <summary>
        /// Button label, switched between the RemoveFavorite and Favorite strings whenever
        /// IsFavorite is set by this class.
        /// </summary>
        public string Favorite
        {
            get { return _favorite; }
            set { SetProperty(ref _favorite, value); }
        }

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set { SetProperty(ref _isFavorite, value); }
        }

        public string ProductName
        {
            get
            {
                if (_product != null)
                {
                    return _product.Name;
                }

                return "";
            }
        }

        public string ProductDescription
        {
            get
            {
                if (_product != null)
                {
                    return _product.Description;
                }

                return "";
            }
        }

        public string ProductDetail
        {
            get
            {
                if (_product != null)
                {
                    return _product.Detail;
                }

                return "";
            }
        }

        /// <summary>
        /// Null when there are no images or the first image has no Path; otherwise the base URL
        /// plus that Path.
        /// </summary>
        public string ImagePath1
        {
            get
            {
                if (_product?.ProductImages != null && _product.ProductImages.Any())
                {
                    if (_product?.ProductImages?.FirstOrDefault() is { } productImage && !string.IsNullOrEmpty(productImage.Path))
                    {
                        return ImageBaseUrl + productImage.Path;
                    }

                    return null;
                }

                return null;
            }
        }

        /// <summary>
        /// Empty text when no product is loaded and null when there are fewer than two images.
        /// Otherwise it is non-empty even if that image's Path is empty, because the base URL is
        /// always prepended.
        /// </summary>
        public string ImagePath2
        {
            get
            {
                if (_product != null)
                {
                    if (_product.ProductImages?.Count > 1)
                    {
                        return ImageBaseUrl + _product.ProductImages.ElementAt(1)?.Path;
                    }

                    return null;
                }

                return "";
            }
        }

        /// <summary>
        /// Follows the ImagePath2 rules, for the third image.
        /// </summary>
        public string ImagePath3
        {
            get
            {
                if (_product != null)
                {
                    if (_product.ProductImages?.Count > 2)
                    {
                        return ImageBaseUrl + _product.ProductImages.ElementAt(2)?.Path;
                    }

                    return null;
                }

                return "";
            }
        }

        /// <summary>
        /// 0 when no product is loaded.
        /// </summary>
        public int ProductImagesQuantity
        {
            get
            {
                return _product?.ProductImages.Count ?? 0;
            }
        }

        /// <summary>
        /// Brand, trimmed name and the description as plain text, cut to MaxQuoteLength with an
        /// ellipsis. For example, brand "abc", name "Oil 5L " and description
        /// "&lt;p&gt;Good&lt;/p&gt;" give roughly "Product ABC Oil 5L: Good".
        /// </summary>
        public string ShareContent
        {
            get
            {
                if (_product != null)
                {
                    return (Strings["Product"] + " "
                           + DataModel.GetBrandById(_product.BrandId)?.Name.ToUpper() + " "
                           + ProductName.TrimEnd() + ": "
                           + StringHelper.ConvertHtmlToText(ProductDescription)).SubStringWithEllipsis(ConstVariables.MaxQuoteLength);
                }

                return "";
            }
        }

        /// <summary>
        /// After InitImagePaths this always holds three entries, some possibly null; ImagesQuantity
        /// tells how many are in use.
        /// </summary>
        public string[] ImagePaths
        {
            get { return _imagePaths; }
            set { SetProperty(ref _imagePaths, value); }
        }

        public int ImagesQuantity
        {
            get { return _imagesQuantity; }
            set { SetProperty(ref _imagesQuantity, value); }
        }

        public string PopupImagePath1
        {
            get { return _popupImagePath1; }
            set { SetProperty(ref _popupImagePath1, value); }
        }

        public string PopupImagePath2
        {
            get { return _popupImagePath2; }
            set { SetProperty(ref _popupImagePath2, value); }
        }

        public string PopupImagePath3
        {
            get { return _popupImagePath3; }
            set { SetProperty(ref _popupImagePath3, value); }
        }

        public bool IsImage1Shown
        {
            get { return _isImage1Shown; }
            set { SetProperty(ref _isImage1Shown, value); }
        }

        public bool IsImage2Shown
        {
            get { return _isImage2Shown; }
            set { SetProperty(ref _isImage2Shown, value); }
        }

        public bool IsImage3Shown
        {
            get { return _isImage3Shown; }
            set { SetProperty(ref _isImage3Shown, value); }
        }

        public string FullscreenImageTitle
        {
            get { return _fullscreenImageTitle; }
            set { SetProperty(ref _fullscreenImageTitle, value); }
        }

        public string FullscreenImageDescription
        {
            get { return _fullscreenImageDescription; }
            set { SetProperty(ref _fullscreenImageDescription, value); }
        }

        #region IMAGE

        /// <summary>
        /// The popup receives the raw image Paths without the base URL, and position indexes into
        /// that list. Nothing opens when the product has no images. The title bar is hidden first
        /// so the full-screen view covers it.
        /// </summary>
        private void OnDetailImageClicked(int position)
        {
            var imageList = _product.ProductImages.Select(k => new Attachment()
            {
                Id = k.Id,
                Path = k.Path
            }).ToList();

            if (imageList.Count > 0)
            {
                ChildMasterViewModel.IsTitleBarHidden = true;
                NavigationService.Navigate<PopupImageViewModel, FullImageParameter>(new FullImageParameter(imageList, position, _product.Name, _product.Description, false));
            }
        }

        /// <summary>
        /// Index 0 is the first product image.
        /// </summary>
        private void OnImage1Clicked()
        {
            OnDetailImageClicked(0);
        }

        private void OnImage2Clicked()
        {
            OnDetailImageClicked(1);
        }

        private void OnImage3Clicked()
        {
            OnDetailImageClicked(2);
        }

        #endregion

        #region FAVORITE

        /// <summary>
        /// A single permit, so rapid favourite taps run one after another instead of both toggling
        /// from the same IsFavorite value.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        /// <summary>
        /// Calls remove or add depending on the current state. Only when the server reports success
        /// are the local state, the shared list and the label changed.
        /// </summary>
        private async void OnFavouriteCommand()
        {
            await _lock.WaitAsync();

            try
            {
                if (_isLoginAsGuest)
                {
                    ChildMasterViewModel.ShowMessage(Strings["LoginRequired"]);
                    return;
                }

                bool rs;

                if (IsFavorite)
                {
                    rs = await _productService.RemoveFavorite(_product.Id);
                }
                else
                {
                    rs = await _productService.AddToFavorite(_product.Id);
                }

                if (rs)
                {
                    // Loaded on first need so that the Add or Remove below has a list to update.
                    if (DataModel.FavoriteProducts == null)
                    {
                        DataModel.FavoriteProducts = await _productService.GetAllFavorites();
                    }

                    // Flipped before the list update, so the branch below tests the new state.
                    IsFavorite = !IsFavorite;
                    _product.IsFavourited = IsFavorite;

                    if (IsFavorite)
                    {
                        DataModel.FavoriteProducts.Add(_product);
                    }
                    else
                    {
                        // Matched by Id rather than by reference, since cached entries can be
                        // other instances of the same product.
                        DataModel.FavoriteProducts.Remove(DataModel.FavoriteProducts.FirstOrDefault(p => p.Id == _product.Id));
                    }


                    Favorite = _isFavorite ? Strings["RemoveFavorite"] : Strings["Favorite"];

                    // show message
                    ChildMasterViewModel.ShowMessage(IsFavorite ? Strings["AddedToFavorite"] : Strings["RemovedFromFavorite"]);

                    // send message
                    SendChangeFavoriteMessage(_product.Id, IsFavorite);
                }
                else
                {
                    ChildMasterViewModel.ShowMessage(Strings["ErrorOccurred"]);
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Published on the messenger so subscribers elsewhere can update their state for this
        /// product id.
        /// </summary>
        private void SendChangeFavoriteMessage(Guid id, bool isFavorite)
        {
            var changeProductFavoriteMessage = new ChangeProductFavoriteMessage(this, id, isFavorite);
            Messenger.Publish(changeProductFavoriteMessage);
        }

        #endregion

        #region SUPPORT

        /// <summary>
        /// Only customers may ask product questions. Other roles get an error. The origin is
        /// recorded on DataModel before navigating so the question view knows where it came from.
        /// </summary>
        private void OnSupportCommand()
        {
            if (_isLoginAsGuest)
            {
                ChildMasterViewModel.ShowMessage(Strings["LoginRequired"]);
                return;
            }

            if (DataModel.CurrentUser.Role != UserRole.Customer)
            {
                ChildMasterViewModel.ShowMessage(Strings["SendSupportAsSupporterError"]);
            }
            else
            {
                DataModel.JumpFromToQuestionView = JumpFromToQuestionView.ProductDetailsView;
                NavigationService.Navigate<QuestionNewViewModel, ProductDto>(_product);
            }
        }

        #endregion

        #region SHARE
        /// <summary>
        /// Used by add-to-order. A non-OK status yields null. Otherwise OrderHelper picks a code
        /// from the current order's code and the fetched list, and the user is asked to choose only
        /// when it gives none.
        /// </summary>
        private async Task<BaseCustomerCodeDto> GetSelectedCustomerCode()
        {
            ChildMasterViewModel.ShowIndicator();
            var customerCodesResponse = await _customerCodeService.GetCustomerCodesOfUser();
            ChildMasterViewModel.HideIndicator();
            if (customerCodesResponse.StatusCode != System.Net.HttpStatusCode.OK)
            {
                return null;
            }

            var latestSelectedCustomerCode = OrderHelper.GetLatestSelectedCustomerCode(DataModel.OrderModel.CustomerCode, customerCodesResponse.Data);

            if (latestSelectedCustomerCode != null)
            {
                return latestSelectedCustomerCode;
            }

            var customerCodePopupModel = new CustomerCodePopupModel
            {
                CustomerCodes = customerCodesResponse.Data
            };

            return await NavigationService.Navigate<PopupSelectCustomerCodeViewModel, CustomerCodePopupModel, BaseCustomerCodeDto>(customerCodePopupModel);
        }

        /// <summary>
        /// Sends the product name, ShareContent and the deep-link URL to the platform share sheet
        /// through the Share plugin.
        /// </summary>
        protected void OnShareCommand()
        {
            var message = new ShareMessage
            {
                Title = _product.Name,
                Text = ShareContent,
                Url = ShareUrl
            };

            CrossShare.Current.Share(message);
        }
        #endregion

        /// <summary>
        /// AllowOrder is refreshed from the server on every load; OnActive and add-to-order read
        /// it. The steps below run only when the product was found.
        /// </summary>
        public override async void Prepare(Guid productId)
        {
            ChildMasterViewModel.ShowIndicator();
            _product = await _productService.GetProductById(productId);
            ChildMasterViewModel.HideIndicator();
            DataModel.CurrentUser.AllowOrder = await _accountService.GetAllowOrder();
            if (_product != null)
            {

                // Platform newlines in Detail become spaces so the text shows on one line.
                _product.Detail = _product.Detail?.Replace(Environment.NewLine, " ");

                // Fills the chain only when the server sent none. Each level is looked up in
                // DataModel's cached lists, and filling stops at the first missing level.
                if (_product.LowerSubCategory == null)
                {
                    _product.LowerSubCategory = DataModel.GetLowerSubCategoryById(_product.LowerSubCategoryId);
                    if (_product.LowerSubCategory != null)
                    {
                        _product.LowerSubCategory.SubCategory = DataModel.GetSubCategoryById(_product.LowerSubCategory.SubCategoryId);
                        if (_product.LowerSubCategory.SubCategory != null)
                        {
                            _product.LowerSubCategory.SubCategory.Category = DataModel.GetCategorydById(_product.LowerSubCategory.SubCategory.CategoryId);
                        }
                    }
                }

                IsFavorite = _product.IsFavourited;
                Favorite = _isFavorite ? Strings["RemoveFavorite"] : Strings["Favorite"];

                AddViewNo();

                // Raised before InitImagePaths; the image properties set afterwards notify on
                // their own through SetProperty.
                RaiseAllPropertiesChanged();

                InitImagePaths();

                FullscreenImageTitle = _product.Name;
                FullscreenImageDescription = _product.Description;
            }
        }

        /// <summary>
        /// There are no subscriptions to release in this view.
        /// </summary>
        protected override void UnRegisterEvent() { }
    }
}
