/*
 * Loads one sales order by id in Prepare and turns it into display text for a detail screen: the
 * order code, QR code bytes, weight, three amounts, a status note and an e-invoice list. The
 * amounts and the status note both depend on the order's ERP status. Subclasses supply the picking
 * note and fill the item table and visibility flags through InitCountryBasedProperties, which
 * Prepare calls last, after the shared properties are set. The commands let the view save a QR
 * image, toggle the order info section, and open the note history popup for the order id that
 * Prepare stored.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.Orders.SalesOrders
{
    /// <summary>
    /// The string navigation parameter is the sales order id that Prepare receives and uses to
    /// fetch the order.
    /// </summary>
    public abstract class BaseSalesOrderViewModel : ChildDetailViewModel<string>
    {
        private readonly IOrderService _orderService;

        private string _salesOrderId;
        /// <summary>
        /// Set in Prepare once the awaited fetch returns, and passed to InitCountryBasedProperties;
        /// until then it is null.
        /// </summary>
        protected SalesOrderDto _salesOrderDto;
        private string _orderSubCode;
        private string _codeText;
        private byte[] _codeBytes;
        private string _totalWeight;
        private string _initialAmount;
        private string _discount;
        private string _paymentAmount;
        private bool _isPaymentAmountShown;
        private string _moreInfo;
        private string _eInvoiceInfo;
        private int _eInvoiceListCount;
        private bool _isOrderInfoShown;
        private bool _isTradeDiscountShown;
        private string[] _itemLineTableTitles;
        private float[] _orderItemLineColumnWidthPercents;
        private int _totalOrderItemCount;
        private ObservableCollection<OrderSubDetailsEInvoiceItemViewModel> _eInvoiceList;
        private List<OrderItemLineForTableViewModel> _orderItemLineItemViewModels;
        private bool _isViewNoteHistoryShown;
        private string _salesAccountantNote;

        public string OrderInfoTitle => Strings["OrderInfo"].ToUpper();

        /// <summary>
        /// Formats the localized short weight label with the display name of the current user's
        /// weight unit, which is itself looked up in Strings; subclasses use it as a table column
        /// title.
        /// </summary>
        protected string WeightTitle => string.Format(Strings["ProductWeightShort"], Strings[EnumHelper.GetDisplayValue(DataModel.CurrentUser.WeightUnit)]);

        public string OrderSubCode
        {
            get { return this._orderSubCode; }
            set { SetProperty(ref this._orderSubCode, value); }
        }


        public string CodeText
        {
            get { return _codeText; }
            set { SetProperty(ref _codeText, value); }
        }


        public byte[] CodeBytes
        {
            get { return this._codeBytes; }
            set { SetProperty(ref this._codeBytes, value); }
        }

        public string TotalWeight
        {
            get { return this._totalWeight; }
            set { SetProperty(ref this._totalWeight, value); }
        }

        public string InitialAmount
        {
            get { return this._initialAmount; }
            set { SetProperty(ref this._initialAmount, value); }
        }

        public string Discount
        {
            get { return this._discount; }
            set { SetProperty(ref this._discount, value); }
        }

        public string PaymentAmount
        {
            get { return this._paymentAmount; }
            set { SetProperty(ref this._paymentAmount, value); }
        }

        public bool IsPaymentAmountShown
        {
            get { return this._isPaymentAmountShown; }
            set { SetProperty(ref this._isPaymentAmountShown, value); }
        }

        public string MoreInfo
        {
            get { return _moreInfo; }
            set { SetProperty(ref _moreInfo, value); }
        }

        public string EInvoiceInfo
        {
            get { return this._eInvoiceInfo; }
            set { SetProperty(ref this._eInvoiceInfo, value); }
        }

        public int EInvoiceListCount
        {
            get { return this._eInvoiceListCount; }
            set { SetProperty(ref this._eInvoiceListCount, value); }
        }

        public bool IsOrderInfoShown
        {
            get { return this._isOrderInfoShown; }
            set { SetProperty(ref this._isOrderInfoShown, value); }
        }

        public bool IsTradeDiscountShown
        {
            get { return this._isTradeDiscountShown; }
            set { SetProperty(ref this._isTradeDiscountShown, value); }
        }

        public string[] ItemLineTableTitles
        {
            get { return this._itemLineTableTitles; }
            set { SetProperty(ref this._itemLineTableTitles, value); }
        }

        public float[] OrderItemLineColumnWidthPercents
        {
            get { return _orderItemLineColumnWidthPercents; }
            set { SetProperty(ref this._orderItemLineColumnWidthPercents, value); }
        }

        /// <summary>
        /// Unlike the other properties, this raises the change notification on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public int TotalOrderItemCount
        {
            get { return _totalOrderItemCount; }
            set
            {
                _totalOrderItemCount = value;
                RaisePropertyChanged(nameof(TotalOrderItemCount));
            }
        }

        public ObservableCollection<OrderSubDetailsEInvoiceItemViewModel> EInvoiceList
        {
            get { return _eInvoiceList; }
            set
            {
                SetProperty(ref _eInvoiceList, value);
                // Keeps the count in step with the list, so a view can bind to the count without
                // watching the collection.
                EInvoiceListCount = value.Count;
            }
        }

        public List<OrderItemLineForTableViewModel> OrderItemLineItemViewModels
        {
            get { return _orderItemLineItemViewModels; }
            set
            {
                SetProperty(ref _orderItemLineItemViewModels, value);
                // A null list gives a count of 0.
                TotalOrderItemCount = value?.Count ?? 0;
            }
        }

        public bool IsViewNoteHistoryShown
        {
            get { return _isViewNoteHistoryShown; }
            set
            {
                SetProperty(ref _isViewNoteHistoryShown, value);
            }
        }

        public string SalesAccountantNote
        {
            get { return _salesAccountantNote; }
            set
            {
                // Visibility of the note history button follows whether a note exists, so one
                // assignment raises notifications for both properties.
                if (string.IsNullOrEmpty(value))
                    IsViewNoteHistoryShown = false;
                else
                    IsViewNoteHistoryShown = true;
                SetProperty(ref _salesAccountantNote, value);
            }
        }

        private ICommand _downloadQRCodeCommand;
        /// <summary>
        /// Created on first access and cached in the field, so each read returns the same command
        /// instance.
        /// </summary>
        public ICommand DownloadQRCodeCommand => _downloadQRCodeCommand ??
            (_downloadQRCodeCommand = new MvxLockedButtonCommand(DownloadQRCode));


        private ICommand _toggleOrderInfoCommand;
        public ICommand ToggleOrderInfoCommand => _toggleOrderInfoCommand ?? (_toggleOrderInfoCommand = new MvxLockedButtonCommand(ToggleOrderInfo));

        private ICommand _viewNoteHistoryCommand;
        public ICommand ViewNoteHistoryCommand => _viewNoteHistoryCommand ?? (_viewNoteHistoryCommand = new MvxLockedButtonCommand(OnViewNoteHistoryCommand));

        /// <summary>
        /// Subclasses format the note shown for orders in ConfirmedByCompany status, from the
        /// confirmed delivery date that GetMoreInfo passes in.
        /// </summary>
        public abstract string GetPickingNote(DateTime? deliveryDate);

        /// <summary>
        /// Called as the final step of Prepare, with the fetched order.
        /// </summary>
        protected abstract void InitCountryBasedProperties(SalesOrderDto salesOrder);

        public BaseSalesOrderViewModel(IOrderService orderService)
        {
            _orderService = orderService;
        }

        /// <summary>
        /// Stores the id for the note history popup, awaits the order, then fills every displayed
        /// property from it.
        /// </summary>
        public override async void Prepare(string salesOrderId)
        {
            _salesOrderId = salesOrderId;

            _salesOrderDto = await _orderService.GetSalesOrderById(salesOrderId);

            OrderSubCode = string.Format(Strings["OrderName"], _salesOrderDto.OrderNumber);
            CodeText = _salesOrderDto.QRCode;

            // Depends on CodeText being assigned on the line above, because the barcode is
            // generated from that text.
            CodeBytes = Mvx.IoCProvider.Resolve<IBarcodeHelper>().GenerateBarcode(CodeText);
            SalesAccountantNote = _salesOrderDto.SalesAccountantNote;

            // When a weight is present, the helper formats it with the user's weight unit, using
            // "(" and ")" as the wrapping arguments; when it is missing, the not-applicable text
            // is shown instead.
            TotalWeight = _salesOrderDto.Weight.HasValue
                ? WeightUnitHelper.GetWeightValueWithSuffixAndUnit(_salesOrderDto.Weight.GetValueOrDefault(), DataModel.CurrentUser.WeightUnit, "(", ")")
                : Strings["NumberNotApplicable"];

            SetDisplayingAmounts(_salesOrderDto);

            MoreInfo = GetMoreInfo(_salesOrderDto.ERPOrderStatus,
                _salesOrderDto.ConfirmedDeliveryDate,
                _salesOrderDto.OrderNumber,
                _salesOrderDto.TruckPlateNumber,
                _salesOrderDto.TruckPlateDeliveryTime);

            EInvoiceInfo = GetEInvoiceFullInfo(_salesOrderDto.EInvoiceLinks);
            EInvoiceList = GetEInvoiceList(_salesOrderDto.EInvoiceLinks);

            // Runs after all shared properties are set, so subclass code can read the complete
            // order and overwrite any of them.
            InitCountryBasedProperties(this._salesOrderDto);
        }

        /// <summary>
        /// Confirmed, picking and delivering statuses format each of the three amounts for the
        /// user's country, and any amount that is missing shows the not-applicable text. Cancelled
        /// and voided statuses show a formatted zero for all three. Any other status shows
        /// not-applicable for all three. For example, a Picking order with PriceAfterPromotion 100
        /// and no Discount gets the formatted 100 as InitialAmount and not-applicable as Discount.
        /// </summary>
        private void SetDisplayingAmounts(SalesOrderDto salesOrder)
        {
            switch (salesOrder.ERPOrderStatus)
            {
                case ERPOrderStatus.ConfirmedByCompany:
                case ERPOrderStatus.Picking:
                case ERPOrderStatus.Delivering:
                case ERPOrderStatus.DeliveringNotConfirmed:
                    InitialAmount = salesOrder.PriceAfterPromotion.HasValue ?
                        CurrencyHelper.GetPriceStringWithSuffix(salesOrder.PriceAfterPromotion.Value, DataModel.CurrentUser.Country) :
                        Strings["NumberNotApplicable"];

                    Discount = salesOrder.Discount.HasValue ?
                        CurrencyHelper.GetPriceStringWithSuffix(salesOrder.Discount.Value, DataModel.CurrentUser.Country) :
                        Strings["NumberNotApplicable"];

                    PaymentAmount = salesOrder.TotalFinalPrice.HasValue ?
                        CurrencyHelper.GetPriceStringWithSuffix(salesOrder.TotalFinalPrice.Value, DataModel.CurrentUser.Country) :
                        Strings["NumberNotApplicable"];
                    break;

                case ERPOrderStatus.CancelledByCustomer:
                case ERPOrderStatus.CancelledByCompany:
                case ERPOrderStatus.CancelledForOnHoldBySystem:
                case ERPOrderStatus.VoidedByCrm:
                    // The zero is formatted once and shared by the chained assignment below.
                    string zeroPriceString = CurrencyHelper.GetPriceStringWithSuffix(0.0, DataModel.CurrentUser.Country);
                    InitialAmount = Discount = PaymentAmount = zeroPriceString;
                    break;

                default:
                    InitialAmount = Discount = PaymentAmount = Strings["NumberNotApplicable"];
                    break;
            }
        }

        /// <summary>
        /// ConfirmedByCompany returns the subclass picking note. Picking and delivering statuses
        /// return delivery info only when a plate number exists, and otherwise return an empty
        /// string. Cancelled and voided statuses return the cancellation note. Every other status
        /// returns an empty string.
        /// </summary>
        private string GetMoreInfo(ERPOrderStatus erpOrderStatus, DateTime? confirmedDeliveryDate, string orderNumber, string plateNumber, DateTime? truckDeliveryTime)
        {
            switch (erpOrderStatus)
            {
                case ERPOrderStatus.ConfirmedByCompany:
                    return GetPickingNote(confirmedDeliveryDate);

                case ERPOrderStatus.Picking:
                case ERPOrderStatus.Delivering:
                case ERPOrderStatus.DeliveringNotConfirmed:
                    {
                        if (!string.IsNullOrEmpty(plateNumber))
                            return string.Format(Strings["DeliveryInfo"], orderNumber, plateNumber, truckDeliveryTime?.ToString("dd/MM/yyyy   HH:mm"));
                        return string.Empty;
                    }


                case ERPOrderStatus.CancelledByCustomer:
                case ERPOrderStatus.CancelledByCompany:
                case ERPOrderStatus.CancelledForOnHoldBySystem:
                case ERPOrderStatus.VoidedByCrm:
                    return Strings["ErpOrderCancelledNote"];

                default: return string.Empty;
            }
        }

        private string GetEInvoiceFullInfo(List<EInvoiceDto> invoices)
        {
            // An empty list gives an empty string. Otherwise the result is one fixed localized
            // text, whatever the number of invoices.
            if (invoices.Count <= 0) return string.Empty;
            return Strings["EInvoiceInfo"];
        }

        /// <summary>
        /// Wraps each invoice in an item view model, keeping the input order.
        /// </summary>
        private ObservableCollection<OrderSubDetailsEInvoiceItemViewModel> GetEInvoiceList(List<EInvoiceDto> invoices)
        {
            ObservableCollection<OrderSubDetailsEInvoiceItemViewModel> eInvoiceList =
                new ObservableCollection<OrderSubDetailsEInvoiceItemViewModel>();

            foreach (EInvoiceDto invoice in invoices)
            {
                eInvoiceList.Add(new OrderSubDetailsEInvoiceItemViewModel(invoice));
            }
            return eInvoiceList;
        }

        /// <summary>
        /// Builds a separate barcode image that includes the text, rather than reusing CodeBytes. A
        /// null or empty image, a save that throws UnauthorizedAccessException, or a null save
        /// result each show a message and stop. On success, the string returned by the save is
        /// shown to the user.
        /// </summary>
        private void DownloadQRCode()
        {
            byte[] barcodeBytes = Mvx.IoCProvider.Resolve<IBarcodeHelper>().GenerateBarcodeWithText(CodeText);

            if (barcodeBytes == null || barcodeBytes.Length == 0)
            {
                ChildMasterViewModel.ShowMessage(Strings["CannotSaveBarcode"]);
                return;
            }

            // The file name combines the code text with the current local time in the given
            // pattern.
            string fileName = $"EvbeNexQRCode_{CodeText}_{DateTime.Now.ToString("ddMMyyyyhhmmfff")}";
            string watermarkLink;
            try
            {
                watermarkLink = Mvx.IoCProvider.Resolve<IStorageHelper>().SavePhoto(barcodeBytes, fileName);
            }
            catch (UnauthorizedAccessException)
            {
                ChildMasterViewModel.ShowMessage(Strings["StoragePermissionRequired"]);
                return;
            }

            if (watermarkLink == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["CannotSaveBarcode"]);
                return;
            }

            ChildMasterViewModel.ShowMessage(watermarkLink);
        }

        private void ToggleOrderInfo()
        {
            IsOrderInfoShown = !IsOrderInfoShown;
        }

        private void OnViewNoteHistoryCommand()
        {
            // Uses the id stored by Prepare, not the one in the fetched order.
            NavigationService.Navigate<PopupSalesOrderNoteViewModel, string>(_salesOrderId);
        }

        /// <summary>
        /// Left empty: this class has no event subscriptions to remove.
        /// </summary>
        protected override void UnRegisterEvent()
        {

        }
    }
}
