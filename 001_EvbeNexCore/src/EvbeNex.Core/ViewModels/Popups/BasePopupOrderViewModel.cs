/*
 * Base for popups that build one ordered product with its requested delivery dates and quantities,
 * then return it as the popup result once it passes validation. Prepare stores the day offset and
 * the optional suggested date. A subclass calls InitProductCodeContent when the user picks a
 * product code, which creates SelectedProduct with one default delivery line. The add command and
 * the items' Removed events keep SelectedProduct.RequestedDeliveryDateItems and
 * RequestedDeliveryDateItemViewModels in step. Prepare must run before a product is picked,
 * because the default date is built from the values it stores.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.Popups
{
    public abstract class BasePopupOrderViewModel : PopupViewModel<OrderPopupModel, OrderedProduct>
    {
        /// <summary>
        /// Day offset passed with the current user's country to
        /// OrderHelper.GetEstimatedDeliveryDate whenever a delivery line needs a default date.
        /// </summary>
        protected int AddedDaysForRDD;
        /// <summary>
        /// When set, it replaces the estimated date for the first default line only; lines added
        /// through the command always use the estimate.
        /// </summary>
        protected DateTime? SuggestedRequestedDate;
        /// <summary>
        /// Null until a subclass picks a product. While set, its RequestedDeliveryDateItems list
        /// holds the same items that RequestedDeliveryDateItemViewModels wraps.
        /// </summary>
        protected OrderedProduct SelectedProduct;

        private string _productCode;
        private string _productUrl;
        private bool _isProductPreviewShown;
        private int? _stockValue;
        private string _orderingQuantityTitle;
        private MvxObservableCollection<RequestedDeliveryDateItemViewModel> _requestedDeliveryDateItemViewModel;
        private ICommand _requestedDeliveryDateAddedCommand;

        public string Title => Strings["AddProduct"].ToUpper();
        public bool IsStandingAlone => true;

        public string ProductCode
        {
            get => _productCode;
            set => SetProperty(ref _productCode, value);
        }

        public string ProductUrl
        {
            get => _productUrl;
            // A non-empty value has its first character dropped and a fixed base address put in
            // front, so callers pass the raw image path from the product code. Null or empty is
            // stored unchanged. The change event is raised on every assignment, even when the
            // value is the same.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    value = value.Remove(0, 1);
                    value = "https://cms.feedportal.example/" + value;
                }
                _productUrl = value;
                RaisePropertyChanged(() => ProductUrl);
            }
        }

        public bool IsProductPreviewShown
        {
            get => _isProductPreviewShown;
            set => SetProperty(ref _isProductPreviewShown, value);
        }

        public int? StockValue
        {
            get => _stockValue;
            set
            {
                // Negative stock counts as unknown, so -3 is stored as null. A null value compares
                // false here and passes through unchanged.
                if (value < 0)
                    value = null;
                SetProperty(ref _stockValue, value);

                // Stock is copied onto the product because StockSumWeight is computed from the
                // product, and it has to be refreshed after the copy.
                if (SelectedProduct != null)
                {
                    SelectedProduct.Stock = value;
                    RaisePropertyChanged(() => StockSumWeight);
                }
            }
        }

        public string StockSumWeight => SelectedProduct?.GetDisplayStockSumWeight();

        public string OrderingQuantityTitle
        {
            get => _orderingQuantityTitle;
            set => SetProperty(ref _orderingQuantityTitle, value);
        }

        public MvxObservableCollection<RequestedDeliveryDateItemViewModel> RequestedDeliveryDateItemViewModels
        {
            get => _requestedDeliveryDateItemViewModel;
            set => SetProperty(ref _requestedDeliveryDateItemViewModel, value);
        }

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public ICommand RequestedDeliveryDateAddedCommand =>
            _requestedDeliveryDateAddedCommand ?? (_requestedDeliveryDateAddedCommand = new MvxLockedButtonCommand(RequestedDeliveryDateAdded));

        #region Overrided methods
        /// <summary>
        /// Only the delivery-date inputs are stored here. Subclasses call this before their own
        /// setup.
        /// </summary>
        public override void Prepare(OrderPopupModel orderPopupModel)
        {
            AddedDaysForRDD = orderPopupModel.AddedDaysForRDD;
            SuggestedRequestedDate = orderPopupModel.SuggestedRequestedDate;
        }

        /// <summary>
        /// The checks run in order, and the first failure shows its message and returns without
        /// setting a result. The duplicate check can read RequestedDeliveryDate.Value only because
        /// the check before it has already rejected lines with no date.
        /// </summary>
        protected override void OnOkClickHandler()
        {
            if (SelectedProduct == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["EmptyOrderedProduct"]);
                return;
            }

            if (SelectedProduct.RequestedDeliveryDateItems.Count() == 0)
            {
                ChildMasterViewModel.ShowMessage(Strings["EmptyReqDeliveryDateAndQuantitySuggestion"]);
                return;
            }

            // A quantity of zero or below fails, which includes the 0 quantity that new lines
            // start with.
            if (SelectedProduct.RequestedDeliveryDateItems.Any(d => d.Quantity <= 0))
            {
                ChildMasterViewModel.ShowMessage(Strings["EmptyBagsWeightSuggestion"]);
                return;
            }

            // Today's date is allowed. Only the date part is compared with the local DateTime.Now.
            if (SelectedProduct.RequestedDeliveryDateItems.Any(d => !d.RequestedDeliveryDate.HasValue || d.RequestedDeliveryDate.Value.Date < DateTime.Now.Date))
            {
                ChildMasterViewModel.ShowMessage(Strings["PastOrInvalidReqDeliveryDateSuggestion"]);
                return;
            }

            // Lines are grouped by calendar day. For example, two lines on the same day at
            // different times give 1 key for 2 lines, and 1 < 2 rejects them.
            if (SelectedProduct.RequestedDeliveryDateItems.GroupBy(m => m.RequestedDeliveryDate.Value.Date).Select(m => m.Key).Count() < SelectedProduct.RequestedDeliveryDateItems.Count())
            {
                ChildMasterViewModel.ShowMessage(Strings["RDDDuplicateValidate"]);
                return;
            }

            SetResult(SelectedProduct);
            base.OnOkClickHandler();
        }
        #endregion

        #region Events
        /// <summary>
        /// Adds a line with quantity 0 and the estimated date (SuggestedRequestedDate is not used
        /// here). The line goes into both the model list and the view-model list, and Removed is
        /// hooked so that deleting the line later updates both lists.
        /// </summary>
        private void RequestedDeliveryDateAdded()
        {
            var item = new RequestedDeliveryDateItem(0, OrderHelper.GetEstimatedDeliveryDate(DataModel.CurrentUser.Country, AddedDaysForRDD));
            SelectedProduct.RequestedDeliveryDateItems.Add(item);

            // Each item view model receives the product's Weight together with its delivery line.
            var itemViewModel = new RequestedDeliveryDateItemViewModel(SelectedProduct.ProductCode.Weight, item);
            itemViewModel.Removed += OnRequestedDeliveryDateRemoved;
            RequestedDeliveryDateItemViewModels.Add(itemViewModel);
        }

        /// <summary>
        /// The sender must be a RequestedDeliveryDateItemViewModel. Its wrapped item is removed
        /// from the product and the view model is removed from the bound list.
        /// </summary>
        private void OnRequestedDeliveryDateRemoved(object sender, System.EventArgs e)
        {
            SelectedProduct.RequestedDeliveryDateItems.Remove(((RequestedDeliveryDateItemViewModel)sender).RequestedDeliveryDateItem);
            RequestedDeliveryDateItemViewModels.Remove((RequestedDeliveryDateItemViewModel)sender);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only orderedProduct.ProductCode is used, and the product's other fields are replaced by
        /// a fresh default product. The item view models are rebuilt from that product's single
        /// default line and each one is subscribed to Removed.
        /// </summary>
        protected void InitProductCodeContent(OrderedProduct orderedProduct)
        {
            IsProductPreviewShown = true;

            SelectedProduct = CreateDefaultOrderedProduct(orderedProduct.ProductCode);
            // Runs after SelectedProduct is replaced, so the new product's Stock is also cleared
            // and StockSumWeight refreshes.
            StockValue = null;
            ProductCode = orderedProduct.ProductCode.Code;
            ProductUrl = orderedProduct.ProductCode.ImagePath;
            // Products ordered by OrderType.Quantity get the bags title, and every other order
            // type gets the weight title.
            OrderingQuantityTitle = SelectedProduct.ProductCode.OrderType == OrderType.Quantity ? Strings["OrderingBags"] : Strings["OrderingWeight"];
            RequestedDeliveryDateItemViewModels = new MvxObservableCollection<RequestedDeliveryDateItemViewModel>(SelectedProduct.RequestedDeliveryDateItems.Select(d => new RequestedDeliveryDateItemViewModel(SelectedProduct.ProductCode.Weight, d)));

            foreach (var item in RequestedDeliveryDateItemViewModels)
                item.Removed += OnRequestedDeliveryDateRemoved;
        }

        /// <summary>
        /// Detaches the Removed handlers from the items currently in the collection.
        /// </summary>
        protected override void UnRegisterEvent()
        {
            foreach (var item in RequestedDeliveryDateItemViewModels)
                item.Removed -= OnRequestedDeliveryDateRemoved;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Unit price starts at 0. The single line has quantity 0 and uses SuggestedRequestedDate
        /// when set, or the estimated date when it is not.
        /// </summary>
        private OrderedProduct CreateDefaultOrderedProduct(ProductCodeDto productCode)
        {
            return new OrderedProduct
            {
                ProductCode = productCode,
                UnitPrice = 0.0d,
                RequestedDeliveryDateItems = new List<RequestedDeliveryDateItem>
                {
                    new RequestedDeliveryDateItem(0, SuggestedRequestedDate ?? OrderHelper.GetEstimatedDeliveryDate(DataModel.CurrentUser.Country, AddedDaysForRDD))
                }
            };
        }
        #endregion
    }
}
