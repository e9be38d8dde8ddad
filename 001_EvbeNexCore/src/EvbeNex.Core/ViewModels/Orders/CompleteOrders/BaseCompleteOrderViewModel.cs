/*
 * View model for the screen that completes a new or edited order. Prepare turns the OrderModel's
 * item lines into OrderDetailDto rows and assigns the customer code, whose setter checks the item
 * lines against that customer. Choosing a factory fetches prices, writes them into the rows and
 * the item lines, computes the estimated total and records codes that have no usable price.
 * SendOrderCommand runs ValidateOrderContent and then CreateOrder, which sends a create or an edit
 * request depending on whether the model is an EditOrderModel. The price fields and the no-price
 * lists are filled when a factory is chosen and are read again during validation, so Prepare must
 * run before a factory can be handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.Orders.CompleteOrders
{
    public abstract class BaseCompleteOrderViewModel : ChildDetailViewModel<OrderModel>
    {
        #region Private fields
        private readonly IFactoryService _factoryService;
        private readonly IOrderService _orderService;
        private readonly IProductCodeService _productCodeService;
        /// <summary>
        /// Captured once in the constructor; later code reads DataModel.CurrentUser directly.
        /// </summary>
        private readonly UserDto _currentUser;
        /// <summary>
        /// The order being completed, set by Prepare; the factory and customer-code handlers read
        /// its ItemLines.
        /// </summary>
        private OrderModel _orderModel;
        /// <summary>
        /// Cached ItemLines, refreshed by the customer-code and factory handlers; the price recheck
        /// in ValidateOrderContent reuses it for product code ids.
        /// </summary>
        private IEnumerable<OrderItemLineModel> _orderItemLineModels;
        private DeliveryAddress _selectedDeliveryAddress;
        /// <summary>
        /// Numeric estimated total kept beside the formatted TotalOriginalPrice text so CreateOrder
        /// can send the raw number.
        /// </summary>
        private double? _totalOriginalPriceValue;
        /// <summary>
        /// Last price response; its PricingStrategy decides whether ValidateOrderContent fetches
        /// prices again before sending.
        /// </summary>
        private ProductCodePriceDto _productCodePriceDto;
        /// <summary>
        /// Codes that block sending: item-line codes missing from the price list, plus zero-priced
        /// codes under the Condition strategy.
        /// </summary>
        private ProductCodeWithNoPrice _productCodeWithNoPrice;
        /// <summary>
        /// Deferred LINQ query over the price list, so it is evaluated again each time it is
        /// enumerated.
        /// </summary>
        private IEnumerable<string> _productCodesWithZeroPrice;
        /// <summary>
        /// Id of the customer code, used for every service call, while CustomerCode holds the ERP
        /// code text shown to the user.
        /// </summary>
        private Guid _customerCodeId;
        private List<OrderDetailDto> _orderDetailDtos;
        private string _takingArea;
        private FactoryDto _selectedFactory;
        private string _customerCode;
        private string _priceNote;
        private string _fullName;
        private string _phone;
        private string _deliveryAddress;
        private DateTime? _deliveryDate;
        private string _orderInfo;
        private string _totalWeight;
        private bool _isTotalWeightShown;
        private string[] _itemLineTableTitles;
        private float[] _orderItemLineColumnWidthPercents;
        private List<OrderItemLineForTableViewModel> _orderItemLineItemViewModels;
        private string _totalOriginalPrice;
        private string _orderNote;
        private int _totalOrderItemCount;
        private string _orderNotePlaceHolder;
        #endregion

        #region Protected fields
        /// <summary>
        /// Localized short weight title with the current user's weight unit display value inserted
        /// into the format string.
        /// </summary>
        protected string WeightTitle => string.Format(
            Strings["ProductWeightShort"],
            Strings[EnumHelper.GetDisplayValue(DataModel.CurrentUser.WeightUnit)]);
        #endregion

        #region Public properties
        public List<OrderDetailDto> OrderDetailDtos
        {
            get => _orderDetailDtos;
            // InitOrderItemLines sits outside SetProperty, so assigning the same list again still
            // rebuilds the table rows; UpdateUnitPriceOfItemLines depends on this.
            set
            {
                SetProperty(ref _orderDetailDtos, value);
                InitOrderItemLines(value);
            }
        }

        public string TakingArea
        {
            get => _takingArea;
            set => SetProperty(ref _takingArea, value);
        }

        public FactoryDto SelectedFactory
        {
            get => _selectedFactory;
            // The explicit inequality check keeps a repeated selection of the same factory from
            // fetching prices again; a null selection clears the field without fetching.
            set
            {
                if (_selectedFactory != value)
                {
                    SetProperty(ref _selectedFactory, value);
                    if (_selectedFactory != null)
                    {
                        HandleSelectedFactory();
                    }
                }
            }
        }

        public string CustomerCode
        {
            get => _customerCode;
            // An empty code is stored but skips validation against the order's product codes.
            set
            {
                SetProperty(ref _customerCode, value);
                if (!string.IsNullOrEmpty(value))
                {
                    HandleSelectedCustomerCode();
                }
            }
        }

        public string PriceNote
        {
            get => _priceNote;
            set => SetProperty(ref _priceNote, value);
        }

        public string FullName
        {
            get => _fullName;
            set => SetProperty(ref _fullName, value);
        }

        public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }

        public string DeliveryAddress
        {
            get => _deliveryAddress;
            set => SetProperty(ref _deliveryAddress, value);
        }

        public DateTime? DeliveryDate
        {
            get => _deliveryDate;
            set => SetProperty(ref _deliveryDate, value);
        }

        public string OrderInfo
        {
            get => _orderInfo;
            set => SetProperty(ref _orderInfo, value);
        }

        public string TotalWeight
        {
            get => _totalWeight;
            // Setting a non-empty value turns the weight display on, but nothing here turns it off
            // again for an empty value.
            set
            {
                SetProperty(ref _totalWeight, value);
                if (!string.IsNullOrEmpty(value))
                {
                    IsTotalWeightShown = true;
                }
            }
        }

        public bool IsTotalWeightShown
        {
            get => _isTotalWeightShown;
            set => SetProperty(ref _isTotalWeightShown, value);
        }

        public string[] ItemLineTableTitles
        {
            get => _itemLineTableTitles;
            set => SetProperty(ref _itemLineTableTitles, value);
        }

        public float[] OrderItemLineColumnWidthPercents
        {
            get => _orderItemLineColumnWidthPercents;
            set => SetProperty(ref _orderItemLineColumnWidthPercents, value);
        }

        public List<OrderItemLineForTableViewModel> OrderItemLineItemViewModels
        {
            get => _orderItemLineItemViewModels;
            // The count follows the list, and a null list gives 0.
            set
            {
                SetProperty(ref _orderItemLineItemViewModels, value);
                TotalOrderItemCount = value?.Count ?? 0;
            }
        }

        public string TotalOriginalPrice
        {
            get => _totalOriginalPrice;
            set => SetProperty(ref _totalOriginalPrice, value);
        }

        public string OrderNote
        {
            get => _orderNote;
            // The placeholder is shown only while the note is blank or whitespace, for example ""
            // gives the localized OrderNote text and "abc" gives an empty string.
            set
            {
                SetProperty(ref _orderNote, value);
                OrderNotePlaceHolder = string.IsNullOrWhiteSpace(OrderNote) ? Strings[nameof(OrderNote)] : string.Empty;
            }
        }

        public int TotalOrderItemCount
        {
            get => _totalOrderItemCount;
            set => SetProperty(ref _totalOrderItemCount, value);
        }

        public string OrderNotePlaceHolder
        {
            get => _orderNotePlaceHolder;
            set => SetProperty(ref _orderNotePlaceHolder, value);
        }

        public string OrderStep => Strings[nameof(OrderStep)].ToUpper();

        /// <summary>
        /// Only rows with a requested delivery date count; the helper receives those dates and its
        /// result is inserted into the localized format. OrderDetailDtos must not be null here.
        /// </summary>
        public string EstimatedDate =>
            string.Format(Strings["EstimatedDateOn"],
                DateTimeHelper.GetDistinctAndSortedDateList(OrderDetailDtos
                    .Where(o => o.RequestedDeliveryDate.HasValue)
                    .Select(o => o.RequestedDeliveryDate.Value)
                    .ToList()));
        #endregion

        #region Commands
        private ICommand _sendOrderCommand;
        public ICommand SendOrderCommand => _sendOrderCommand ?? (_sendOrderCommand = new MvxLockedButtonCommand(SendOrderHandler));

        private ICommand _selectFactoryCommand;
        public ICommand SelectFactoryCommand => _selectFactoryCommand ?? (_selectFactoryCommand = new MvxLockedButtonCommand(OpenSelectFactoryHandler));

        private ICommand _selectDeliveryAddressCommand;
        public ICommand SelectDeliveryAddressCommand => _selectDeliveryAddressCommand ?? (_selectDeliveryAddressCommand = new MvxLockedButtonCommand(OpenSelectDeliveryAddressHandler));
        #endregion

        #region Constructor
        /// <summary>
        /// FullName and Phone are prefilled from the current user when one exists. The instance is
        /// pushed onto the completing-order stack here and popped in OnBackMessage.
        /// </summary>
        public BaseCompleteOrderViewModel(IFactoryService factoryService, IOrderService orderService,
            IProductCodeService productCodeService)
        {
            _currentUser = DataModel.CurrentUser;
            FullName = _currentUser?.FullName;
            Phone = _currentUser?.PhoneNumber;
            _factoryService = factoryService;
            _orderService = orderService;
            _productCodeService = productCodeService;
            ChildMasterViewModel.PushViewModelToRecentStackOfCompletingOrder(this);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sets the shared master header for this screen: title, back icon, and hidden
        /// unread-answer icon.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.Title = Strings[nameof(CompleteOrder)];
            ChildMasterViewModel.LeftIconType = MenuIcon.Back;
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
        }

        protected internal override void OnBackMessage(BackMessage targetBackObject)
        {
            base.OnBackMessage(targetBackObject);
            // Only a back message aimed at this instance pops it, so going back from another
            // screen leaves the stack unchanged.
            if (targetBackObject?.ViewModel == this)
            {
                ChildMasterViewModel.PopViewModelFromRecentStackOfCompletingOrder(this);
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Called on every OrderDetailDtos assignment to build the table rows from the detail rows.
        /// </summary>
        protected abstract void InitOrderItemLines(IEnumerable<OrderDetailDto> orderDetails);
        /// <summary>
        /// Used only when the pricing strategy is Condition, to fill PriceNote.
        /// </summary>
        protected abstract string GetEstimatedAmountNote();
        /// <summary>
        /// Called once from Prepare after the detail rows are built.
        /// </summary>
        protected abstract void InitOrderInfo(List<OrderDetailDto> orderDetailDtos);
        #endregion

        #region Private methods
        /// <summary>
        /// Stores the computed total in _totalOriginalPriceValue for CreateOrder and returns it
        /// formatted with the current user's country.
        /// </summary>
        private string GetEstimatedAmountString(IEnumerable<ProductCodePrice> productCodePrices, 
            IEnumerable<OrderItemLineModel> completeOrderItemLines)
        {
            _totalOriginalPriceValue = CalculateEstimatedAmount(productCodePrices, completeOrderItemLines);
            return _totalOriginalPriceValue == null
                ? string.Empty
                : CurrencyHelper.GetPriceStringWithSuffix((double)_totalOriginalPriceValue, DataModel.CurrentUser.Country);
        }

        /// <summary>
        /// Writes each matching price into the item line's UnitPrice as a side effect. Lines
        /// without a price add nothing. For example, price 2.5 with Quantity 4 and PackageWeight 10
        /// adds 2.5 × 4 × 10 = 100.
        /// </summary>
        private double CalculateEstimatedAmount(IEnumerable<ProductCodePrice> productCodePrices, 
            IEnumerable<OrderItemLineModel> completeOrderItemLines)
        {
            // Calculate the estimated amount of the whole order on the client device
            var originalPrice = 0.0;
            for (var i = 0; i < productCodePrices.Count(); i++)
            {
                var productCodePrice = productCodePrices.ElementAt(i);
                for (var j = 0; j < completeOrderItemLines.Count(); j++)
                {
                    var completeOrderItemLine = completeOrderItemLines.ElementAt(j);
                    if (completeOrderItemLine.ProductCode.Equals(productCodePrice.ProductCode))
                    {
                        completeOrderItemLine.UnitPrice = (double)productCodePrice.Price;

                        originalPrice += completeOrderItemLine.UnitPrice * completeOrderItemLine.Quantity
                                                                          * completeOrderItemLine.PackageWeight;
                    }
                }
            }

            return originalPrice;
        }

        /// <summary>
        /// Needs a customer code because factories are looked up by _customerCodeId. A non-OK
        /// response returns without a message.
        /// </summary>
        private async void OpenSelectFactoryHandler()
        {
            if (string.IsNullOrEmpty(CustomerCode))
            {
                ChildMasterViewModel.ShowMessage(Strings["NoCustomerCodeSelected"]);
                return;
            }

            ChildMasterViewModel.ShowIndicator();
            var factoriesResponseMessage = await _factoryService.GetFactoriesBasedOnCustomerCodeId(_customerCodeId);
            ChildMasterViewModel.HideIndicator();
            if (factoriesResponseMessage.StatusCode != HttpStatusCode.OK)
            {
                return;
            }

            // The shared list is replaced before the empty check, so an empty result also clears
            // earlier factories that HandleSelectedCustomerCode may read.
            DataModel.FactoryDtos = factoriesResponseMessage.Data;
            if (factoriesResponseMessage.Data == null || factoriesResponseMessage.Data.Count == 0)
            {
                ChildMasterViewModel.ShowMessage(Strings["NoFactoryAvailable"]);
                return;
            }

            // The popup gets the current selection and returns null when closed without a choice;
            // a returned factory goes through the SelectedFactory setter, which fetches prices.
            var factoryDto = await NavigationService.Navigate<PopupSelectFactoryViewModel, FactoryDto, FactoryDto>(SelectedFactory);
            if (factoryDto == null)
            {
                return;
            }

            SelectedFactory = factoryDto;
        }

        /// <summary>
        /// Wraps the service call with the busy indicator; the response data lists the codes the
        /// customer cannot order.
        /// </summary>
        private async Task<ResponseMessage<IEnumerable<string>>> GetUnSupportedProductCodesFromCustomerCode(
            Guid customerCodeId,
            IEnumerable<string> productCodes)
        {
            ChildMasterViewModel.ShowIndicator();
            var validateProdcutCodeForCustomerCodeById =
                await _productCodeService.GetUnSupportedProductCodesByCustomer(customerCodeId, productCodes);
            ChildMasterViewModel.HideIndicator();
            return validateProdcutCodeForCustomerCodeById;
        }

        /// <summary>
        /// Keeps the selected address object so the popup can preselect it next time, and copies
        /// its text into the bound DeliveryAddress.
        /// </summary>
        private async void OpenSelectDeliveryAddressHandler()
        {
            var deliveryAddress =
                await NavigationService.Navigate<PopupSelectDeliveryAddressViewModel, DeliveryAddress, DeliveryAddress>(
                    _selectedDeliveryAddress);
            if (deliveryAddress == null)
            {
                return;
            }

            _selectedDeliveryAddress = deliveryAddress;
            DeliveryAddress = _selectedDeliveryAddress.Address;
        }

        /// <summary>
        /// Prefills the address from the user's latest order for new orders; it runs without being
        /// awaited, so the address may appear after Prepare returns.
        /// </summary>
        private async void GetLatestOrderInfo()
        {
            var latestUserOrderInfo = await _orderService.GetLatestUserOrderInfo();
            if (latestUserOrderInfo != null)
            {
                _selectedDeliveryAddress = latestUserOrderInfo.DeliveryAddress;
                DeliveryAddress = _selectedDeliveryAddress?.Address;
            }
        }

        /// <summary>
        /// Runs without being awaited from the CustomerCode setter. If any item-line code is
        /// unsupported, a popup lists those codes and no factory is picked. Otherwise, when the
        /// shared factory list holds exactly one entry, it is selected automatically, which
        /// triggers price loading.
        /// </summary>
        private async void HandleSelectedCustomerCode()
        {
            _orderItemLineModels = _orderModel?.ItemLines;
            if (_orderItemLineModels == null || !_orderItemLineModels.Any())
            {
                return;
            }

            var validateResponseMessage = await GetUnSupportedProductCodesFromCustomerCode(_customerCodeId,
                _orderItemLineModels.Select(o => o.ProductCode));
            if (validateResponseMessage.StatusCode != HttpStatusCode.OK)
            {
                return;
            }

            if (validateResponseMessage.Data.Any())
            {
                NavigationService.Navigate<PopupUnsupportedCustomerCodeViewModel, IEnumerable<string>>(validateResponseMessage.Data);
                return;
            }

            // CustomerCode is checked again because the await above may finish after the code was
            // cleared.
            if (string.IsNullOrEmpty(CustomerCode))
            {
                return;
            }

            if (DataModel.FactoryDtos != null && DataModel.FactoryDtos.Count == 1)
            {
                SelectedFactory = DataModel.FactoryDtos.FirstOrDefault();
            }
        }

        /// <summary>
        /// Dereferences _orderModel without a null check, so Prepare must have run first.
        /// </summary>
        private async void HandleSelectedFactory()
        {
            TakingArea = SelectedFactory?.Name;
            _orderItemLineModels = _orderModel.ItemLines;
            if (_orderItemLineModels == null || !_orderItemLineModels.Any())
            {
                return;
            }

            if (SelectedFactory == null)
            {
                return;
            }
            ChildMasterViewModel.ShowIndicator();
            // Prices are requested by product code id for the current customer code and factory.
            var getProductCodePriceResponseMessage = await _productCodeService
                .GetProductCodePriceDto(_orderItemLineModels
                .Select(p => p.ProductCodeId), CustomerCode, SelectedFactory.Id);
            ChildMasterViewModel.HideIndicator();
            if (getProductCodePriceResponseMessage.StatusCode != HttpStatusCode.OK)
            {
                return;
            }
            
            _productCodePriceDto = getProductCodePriceResponseMessage.Data;
            // Under the Condition strategy prices depend on the customer, so without a code
            // nothing is applied; the response is still kept in _productCodePriceDto.
            if (_productCodePriceDto.PricingStrategy == PricingStrategy.Condition
                && string.IsNullOrEmpty(CustomerCode))
            {
                return;
            }

            UpdateUnitPriceOfItemLines(_productCodePriceDto.ProductCodePrices);
            _productCodesWithZeroPrice = _productCodePriceDto.ProductCodePrices.Where(sp => sp.Price == 0)
                .Select(sp => sp.ProductCode);
            // Except also drops duplicates. For example, lines A, B and C with prices A=5 and B=0
            // give [C]; under Condition the zero-priced B is added, giving [C, B].
            _productCodeWithNoPrice = new ProductCodeWithNoPrice()
            {
                PricingStrategy = _productCodePriceDto.PricingStrategy,
                ProductCodes = _orderItemLineModels
                    .Select(p => p.ProductCode)
                    .Except(_productCodePriceDto.ProductCodePrices.Select(sp => sp.ProductCode)).ToList()
            };

            if (_productCodePriceDto.PricingStrategy == PricingStrategy.Condition)
            {
                _productCodeWithNoPrice.ProductCodes.AddRange(_productCodesWithZeroPrice);
            }

            // A popup lists the codes without a price, but the total is still computed for the
            // rest; ValidateOrderContent later blocks sending while this list is non-empty.
            if (_productCodeWithNoPrice != null && _productCodeWithNoPrice.ProductCodes.Any())
            {
                NavigationService.Navigate<PopupProductCodeWithNoPriceViewModel, ProductCodeWithNoPrice>(_productCodeWithNoPrice);
            }

            TotalOriginalPrice = GetEstimatedAmountString(_productCodePriceDto.ProductCodePrices, _orderModel.ItemLines);
            if (_productCodePriceDto.PricingStrategy == PricingStrategy.Condition)
            {
                PriceNote = GetEstimatedAmountNote();
            }
        }

        /// <summary>
        /// Each row gets the price of its product code, or null when the code has no entry. The
        /// list is then assigned to the property again so the table rows are rebuilt.
        /// </summary>
        private void UpdateUnitPriceOfItemLines(IEnumerable<ProductCodePrice> productCodePrices)
        {
            _orderDetailDtos.ForEach(o =>
            {
                o.UnitPrice = productCodePrices
                    .FirstOrDefault(p => p.ProductCode.Equals(o.ProductCode))?.Price;
            });

            OrderDetailDtos = _orderDetailDtos;
        }

        /// <summary>
        /// Runs without being awaited from the command; CreateOrder runs only after every check in
        /// ValidateOrderContent passes.
        /// </summary>
        private async void SendOrderHandler()
        {
            var isOrderContentValid = await ValidateOrderContent();
            if (!isOrderContentValid)
            {
                return;
            }

            CreateOrder();
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows a message or popup and returns
        /// false. Subclasses may override it to change the checks.
        /// </summary>
        protected virtual async Task<bool> ValidateOrderContent()
        {
            if (string.IsNullOrEmpty(CustomerCode))
            {
                ChildMasterViewModel.ShowMessage(Strings["CustomerCodeRequired"]);
                return false;
            }

            // The product codes are checked against the customer again at send time, using the
            // current detail rows.
            var validateResponseMessage = await GetUnSupportedProductCodesFromCustomerCode(
                _customerCodeId,
                OrderDetailDtos.Select(o => o.ProductCode));
            if (validateResponseMessage.StatusCode != HttpStatusCode.OK)
            {
                return false;
            }

            if (validateResponseMessage.Data.Any())
            {
                NavigationService.Navigate<PopupUnsupportedCustomerCodeViewModel, IEnumerable<string>>(validateResponseMessage.Data);
                return false;
            }

            // Validate the selected factory
            if (SelectedFactory == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["FactoryRequired"]);
                return false;
            }

            // Under the Condition strategy this list also holds zero-priced codes, so such prices
            // block sending.
            if (_productCodeWithNoPrice != null && _productCodeWithNoPrice.ProductCodes.Any())
            {
                NavigationService.Navigate<PopupProductCodeWithNoPriceViewModel, ProductCodeWithNoPrice>(_productCodeWithNoPrice);
                return false;
            }

            // Validate full name
            if (string.IsNullOrWhiteSpace(FullName) || FullName.Trim().Length > ConstVariables.MaxFullNameLength)
            {
                ChildMasterViewModel.ShowMessage(Strings["FullNameLengthError"]);
                return false;
            }

            // Whitespace is removed before validation; these messages go through
            // MasterViewModel.Instance instead of the child master.
            var validatePhoneNumberResult = ValidationHelper.ValidatePhoneNumber(StringHelper.RemoveWhitespace(Phone)?.Trim());
            switch (validatePhoneNumberResult)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["PhoneNumberBlankError"]);
                    return false;
                case ValidationError.NotMatchRegex:
                    MasterViewModel.Instance.ShowMessage(Strings["PhoneNumberInValidError"]);
                    return false;
            }

            // Validate delivery address
            if (!string.IsNullOrWhiteSpace(DeliveryAddress) && DeliveryAddress.Trim().Length > ConstVariables.MaxOrderAddressLength)
            {
                ChildMasterViewModel.ShowMessage(Strings["AddressLengthError"]);
                return false;
            }

            // Validate order note
            if (!string.IsNullOrWhiteSpace(OrderNote) && OrderNote.Trim().Length > ConstVariables.MaxOrderNoteLength)
            {
                ChildMasterViewModel.ShowMessage(Strings["InvalidOrderNote"]);
                return false;
            }

            // The zero-price popup is awaited, but its result is not checked and validation
            // continues.
            if (_productCodesWithZeroPrice != null && _productCodesWithZeroPrice.Any())
            {
                await NavigationService.Navigate<PopupUpdatingProductCodePriceViewModel, IEnumerable<string>, bool>(_productCodesWithZeroPrice);
            }
            
            // Update Price Note and Price
            if (_productCodePriceDto != null && _productCodePriceDto.PricingStrategy == PricingStrategy.Condition)
            {
                ChildMasterViewModel.ShowIndicator();
                var getProductCodePriceResponseMessage = await _productCodeService
                .GetProductCodePriceDto(_orderItemLineModels
                .Select(p => p.ProductCodeId), CustomerCode, SelectedFactory.Id);
                ChildMasterViewModel.HideIndicator();
                if (getProductCodePriceResponseMessage.StatusCode != HttpStatusCode.OK)
                {
                    return false;
                }

                // A cached code that is missing from the new response, or whose price differs,
                // counts as a change; a code found only in the new response does not.
                foreach (var productCodePrice in _productCodePriceDto.ProductCodePrices)
                {
                    if (getProductCodePriceResponseMessage.Data.ProductCodePrices.FirstOrDefault(p =>
                        p.ProductCode == productCodePrice.ProductCode && p.Price == productCodePrice.Price)
                        == null)
                    {
                        // On a change the new prices replace the cached ones and the no-price
                        // lists and total are rebuilt; zero-priced codes are added without
                        // checking the strategy because this block runs only under Condition.
                        _productCodePriceDto = getProductCodePriceResponseMessage.Data;
                        UpdateUnitPriceOfItemLines(_productCodePriceDto.ProductCodePrices);
                        _productCodeWithNoPrice = new ProductCodeWithNoPrice()
                        {
                            PricingStrategy = _productCodePriceDto.PricingStrategy,
                            ProductCodes = _orderItemLineModels
                                .Select(p => p.ProductCode)
                                .Except(_productCodePriceDto.ProductCodePrices.Select(sp => sp.ProductCode)).ToList()
                        };
                        _productCodesWithZeroPrice = _productCodePriceDto.ProductCodePrices.Where(sp => sp.Price == 0)
                            .Select(sp => sp.ProductCode);
                        _productCodeWithNoPrice.ProductCodes.AddRange(_productCodesWithZeroPrice);
                        TotalOriginalPrice = GetEstimatedAmountString(_productCodePriceDto.ProductCodePrices, _orderModel.ItemLines);

                        var title = Strings["UpdatedPriceTitle"].ToUpper();
                        var content = Strings["UpdatedPriceContent"];
                       
                        await NavigationService
                            .Navigate<BasePopupViewModel, PopupContainer, bool>(
                            new PopupContainer(title, content, NumberOfPopupButton.One));
                        // Returning false after the notice makes the user send again with the
                        // updated total shown.
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// The busy indicator shown here is hidden inside CompleteOrder or CompleteEditOrder after
        /// the request returns.
        /// </summary>
        private async void CreateOrder()
        {
            ChildMasterViewModel.ShowIndicator();
            // The same DTO serves both the create and the edit request. Spaces are removed from
            // the phone number and the note is sent untrimmed.
            var order = new OrderForEditDto
            {
                CustomerCodeId = _customerCodeId,
                FactoryId = SelectedFactory.Id,
                CustomerName = FullName.Trim(),
                PhoneNumber = Phone.Replace(" ", ""),
                ShippingAddress = DeliveryAddress,
                DeliveryDate = _orderDetailDtos
                    .Select(o => o.RequestedDeliveryDate)
                    .OrderBy(o => (o))
                    .FirstOrDefault()
                ,
                TotalWeight = _orderModel.ItemLines.Sum(k => k.SumWeight),
                TotalOriginalPrice = _totalOriginalPriceValue,
                Note = OrderNote,
                OrderDetails = _orderDetailDtos
            };

            Guid orderId;
            if (_orderModel is EditOrderModel editCompleteOrder)
            {
                orderId = await CompleteEditOrder(editCompleteOrder, order);
            }
            else
            {
                orderId = await CompleteOrder(order);
            }

            // Guid.Empty signals failure; the message was already shown, so the user stays on this
            // screen.
            if (orderId == Guid.Empty)
            {
                return;
            }

            // On success the completing-order screens are closed, the order lists are told to
            // refresh, and the new order's detail screen opens.
            CloseRecentStack(ChildMasterViewModel.RecentStackOfCompletingOrder);
            Messenger.Publish(new UpdateOrderListMessage(this));
            await NavigationService.Navigate<BaseOrderDetailViewModel, Guid>(orderId);
        }

        /// <summary>
        /// Shows the result message; only a successful create clears the stored order in DataModel.
        /// </summary>
        private async Task<Guid> CompleteOrder(OrderForCreateDto order)
        {
            var orderId = await _orderService.CreateOrder(order);
            ChildMasterViewModel.HideIndicator();
            if (orderId == Guid.Empty)
            {
                ChildMasterViewModel.ShowMessage(Strings["CreateOrderFailed"]);
            }
            else
            {
                ChildMasterViewModel.ShowMessage(Strings["CreateOrderOk"]);
                ResetOrder();
            }

            return orderId;
        }

        /// <summary>
        /// Copies the existing order's id into the DTO so the service edits that order. Unlike
        /// CompleteOrder, it does not clear the stored order.
        /// </summary>
        private async Task<Guid> CompleteEditOrder(EditOrderModel editCompleteOrder, OrderForEditDto order)
        {
            order.Id = editCompleteOrder.OrderResponse.Id;
            var orderId = await _orderService.EditOrder(order);
            ChildMasterViewModel.HideIndicator();
            if (orderId == Guid.Empty)
            {
                ChildMasterViewModel.ShowMessage(Strings["EditOrderFailed"]);
            }
            else
            {
                ChildMasterViewModel.ShowMessage(Strings["EditOrderOk"]);
            }

            return orderId;
        }

        private void ResetOrder()
        {
            DataModel.ClearOrder();
        }

        #endregion

        /// <summary>
        /// Order of steps matters: _orderModel and _customerCodeId are set before CustomerCode,
        /// because its setter starts the customer check that reads both.
        /// </summary>
        public override void Prepare(OrderModel data)
        {
            var listOrderDetailDtos = new List<OrderDetailDto>();
            _orderModel = data;
            _customerCodeId = data.CustomerCode.Id;
            CustomerCode = data.CustomerCode.ERPCustomerCode;
            // One detail row per item line; Ordinal keeps the item-line order, and Stock is the
            // quantity of the first stock entry with the same product code, or null.
            for (int i = 0; i < _orderModel.ItemLines.Count(); i++)
            {
                var itemLine = _orderModel.ItemLines.ElementAt(i);
                listOrderDetailDtos.Add(new OrderDetailDto
                {
                    ProductCode = itemLine.ProductCode,
                    Quantity = itemLine.Quantity,
                    TotalWeight = itemLine.SumWeight,
                    OrderType = itemLine.OrderType,
                    RequestedDeliveryDate = itemLine.RequestedDeliveryDate,
                    Stock = _orderModel.Stocks.FirstOrDefault(s => s.ProductCode == itemLine.ProductCode)?.Quantity,
                    Ordinal = i
                });
            }

            // Assigning through the property rebuilds the table rows; the total stays empty until
            // a factory is chosen.
            OrderDetailDtos = new List<OrderDetailDto>(listOrderDetailDtos);
            InitOrderInfo(OrderDetailDtos);
            TotalOriginalPrice = string.Empty;

            // An edited order keeps its saved address and note, while a new order loads the latest
            // order's address and starts with the note placeholder.
            if (_orderModel is EditOrderModel editOrderModel)
            {
                DeliveryAddress = editOrderModel.OrderResponse.ShippingAddress;
                OrderNote = editOrderModel.OrderResponse.Note;
                OrderNotePlaceHolder = string.IsNullOrWhiteSpace(OrderNote) ? Strings[nameof(OrderNote)] : string.Empty;
            }
            else
            {
                GetLatestOrderInfo();
                OrderNotePlaceHolder = Strings[nameof(OrderNote)];
            }
        }

        protected override void UnRegisterEvent()
        {
            
        }
    }
}
