/*
 * Loads one order by id and exposes it as bindable text, visibility flags and commands for an
 * order detail screen, while subclasses supply the item-line rows and the estimated-amount note.
 * Prepare stores the id and marks the order read in the background; each OnActive resets the
 * master view's title and icons and reloads the order through GetOrderDetails, which fills most
 * displayed properties and caches the response in _orderDetail. Most commands read that cached
 * response, so they expect a load to have finished. The constructor and OnBackMessage push and pop
 * this instance on the master's recent stack of completing orders.
 */
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Orders.Orders;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross.Plugin.PhoneCall;

namespace EvbeNex.Core.ViewModels.Orders.OrderDetails
{
    /// <summary>
    /// Base for order detail screens; a subclass must build the item-line rows from the loaded
    /// detail lines and provide the note text shown for quotation-priced orders.
    /// </summary>
    public abstract class BaseOrderDetailViewModel : ChildDetailViewModel<Guid>
    {
        private readonly IOrderService _orderService;
        private bool _isEstimatedAmountShown;
        private bool _isOrderNumberShown;
        private bool _isNotifyNoteShown;
        private bool _isHotlineShown;
        private bool _isHotline1Shown;
        private bool _isHotline2Shown;
        private string _lblHotLine1;
        private string _lblHotLine2;
        private bool _isReceivedShown;
        private bool _isViewNoteHistoryShown;
        private string _statusText;
        private Color _statusColor;
        private string _orderName;
        private string _createdTime;
        private string _orderNumber;
        private string _estimatedAmount;
        private string _paymentAmount;
        private string _totalWeight;
        private string _takingArea;
        private string _notifyNote;
        private bool _isCustomerInfoShown;
        private string _fullName;
        private string _phone;
        private string _deliveryAddress;
        private string _deliveryDate;
        private string _orderNote;
        private string _receivedBy;
        private bool _isOrderInfoShown;
        private int _totalOrderItemCount;
        /// <summary>
        /// Setting the list through its property also updates TotalOrderItemCount; the
        /// sales-order-id list below follows the same pairing.
        /// </summary>
        private List<OrderItemLineForTableViewModel> _orderItemLineItemViewModels;
        private int _totalSalesOrderIdItemCount;
        private List<SalesOrderIdItemViewModel> _salesOrderIdItemViewModels;
        /// <summary>
        /// The last response from GetOrderDetails, replaced on every activation; it stays null
        /// until the first load returns, and the edit, copy, hotline, barcode and pricing handlers
        /// read it.
        /// </summary>
        private OrderResponseDto _orderDetail;
        private string _salesAccountantNote;
        private string[] _itemLineTableTitles;
        private float[] _orderItemLineColumnWidthPercents;
        private bool _isPriceQuestionMarkShown;
        /// <summary>
        /// A deferred LINQ query over the loaded detail lines, so each Any() or enumeration re-runs
        /// the filter against the order it was built from.
        /// </summary>
        private IEnumerable<string> _noPriceProductCodes;
        /// <summary>
        /// Set in Prepare and read by every reload and by the history and note-history popups, so
        /// it is the single key for everything this screen shows.
        /// </summary>
        private Guid _orderId;
        private bool _canEdit;
        private bool _canCopy;
        private ICommand _collapseCustomerInfoCommand;
        private ICommand _toggleOrderInfoCommand;
        private ICommand _callHotline1Command;
        private ICommand _callHotline2Command;
        private ICommand _editOrderCommand;
        private ICommand _orderHistoryCommand;
        private ICommand _copyOrderCommand;
        private ICommand _downloadAllBarcodesCommand;
        private ICommand _viewUpdatingProductCodePriceCommand;
        private ICommand _viewNoteHistoryCommand;

        /// <summary>
        /// Called once per load with the order's detail lines, after the status and amounts are set
        /// and before the sales accountant note is applied.
        /// </summary>
        protected abstract void InitOrderItemLines(IEnumerable<OrderDetailDto> orderDetails);

        /// <summary>
        /// Used only by ViewUpdatingProductCodePrices as the body of the popup shown for
        /// quotation-priced orders.
        /// </summary>
        protected abstract string GetEstimatedAmountNote();

        public string OrderInfoTitle => Strings["OrderInfo"].ToUpper();

        /// <summary>
        /// Fills the short weight caption with the localized name of the current user's weight
        /// unit, so the column title follows that user's unit setting.
        /// </summary>
        protected string WeightTitle => string.Format(Strings["ProductWeightShort"], Strings[EnumHelper.GetDisplayValue(DataModel.CurrentUser.WeightUnit)]);

        public string[] ItemLineTableTitles { get => _itemLineTableTitles; set => SetProperty(ref _itemLineTableTitles, value); }
        public float[] OrderItemLineColumnWidthPercents { get => _orderItemLineColumnWidthPercents; set => SetProperty(ref _orderItemLineColumnWidthPercents, value); }

        public bool CanEdit
        {
            get => _canEdit;
            set => SetProperty(ref _canEdit, value);
        }

        public bool CanCopy
        {
            get => _canCopy;
            set => SetProperty(ref _canCopy, value);
        }

        public string OrderName
        {
            get => _orderName; set => SetProperty(ref _orderName, value);
        }

        public string CreatedTime
        {
            get => _createdTime; set => SetProperty(ref _createdTime, value);
        }

        public string OrderNumber
        {
            get => _orderNumber; set => SetProperty(ref _orderNumber, value);
        }

        public string EstimatedAmount
        {
            get => _estimatedAmount; set => SetProperty(ref _estimatedAmount, value);
        }

        public string PaymentAmount
        {
            get => _paymentAmount; set => SetProperty(ref _paymentAmount, value);
        }

        public string TotalWeight
        {
            get => _totalWeight; set => SetProperty(ref _totalWeight, value);
        }

        public string TakingArea
        {
            get => _takingArea; set => SetProperty(ref _takingArea, value);
        }

        public string NotifyNote { get => _notifyNote; set => SetProperty(ref _notifyNote, value); }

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

        public string DeliveryDate
        {
            get => _deliveryDate;
            set => SetProperty(ref _deliveryDate, value);
        }

        public string OrderNote
        {
            get => _orderNote;
            set => SetProperty(ref _orderNote, value);
        }

        public string ReceivedBy
        {
            get => _receivedBy;
            set => SetProperty(ref _receivedBy, value);
        }

        /// <summary>
        /// The note-history link visibility is derived here rather than in GetOrderDetails, so
        /// assigning null or an empty string hides the link and any other text shows it.
        /// </summary>
        public string SalesAccountantNote
        {
            get => _salesAccountantNote;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // The flag is set before the note itself is stored, so listeners that react to
                    // the note change already see the matching visibility.
                    IsViewNoteHistoryShown = false;
                }
                else
                {
                    IsViewNoteHistoryShown = true;
                }
                SetProperty(ref _salesAccountantNote, value);
            }
        }

        public bool IsEstimatedAmountShown { get => _isEstimatedAmountShown; set => SetProperty(ref _isEstimatedAmountShown, value); }
        public bool IsOrderNumberShown { get => _isOrderNumberShown; set => SetProperty(ref _isOrderNumberShown, value); }
        public bool IsNotifyNoteShown { get => _isNotifyNoteShown; set => SetProperty(ref _isNotifyNoteShown, value); }
        public bool IsHotlineShown { get => _isHotlineShown; set => SetProperty(ref _isHotlineShown, value); }
        public bool IsHotline1Shown { get => _isHotline1Shown; set => SetProperty(ref _isHotline1Shown, value); }
        public bool IsHotline2Shown { get => _isHotline2Shown; set => SetProperty(ref _isHotline2Shown, value); }
        public string LblHotLine1 { get => _lblHotLine1; set => SetProperty(ref _lblHotLine1, value); }
        public string LblHotLine2 { get => _lblHotLine2; set => SetProperty(ref _lblHotLine2, value); }
        public bool IsReceivedShown { get => _isReceivedShown; set => SetProperty(ref _isReceivedShown, value); }
        public bool IsViewNoteHistoryShown { get => _isViewNoteHistoryShown; set => SetProperty(ref _isViewNoteHistoryShown, value); }

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        public Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }

        public bool IsCustomerInfoShown
        {
            get => _isCustomerInfoShown;
            set => SetProperty(ref _isCustomerInfoShown, value);
        }

        public bool IsOrderInfoShown
        {
            get => _isOrderInfoShown;
            set => SetProperty(ref _isOrderInfoShown, value);
        }

        public int TotalOrderItemCount
        {
            get
            {
                return _totalOrderItemCount;
            }

            // Unlike the other properties this setter raises a change on every assignment, even
            // when the count is unchanged.
            set
            {
                _totalOrderItemCount = value;
                RaisePropertyChanged("TotalOrderItemCount");
            }
        }

        public int TotalSalesOrderIdItemCount { get => _totalSalesOrderIdItemCount; set => SetProperty(ref _totalSalesOrderIdItemCount, value); }

        public List<OrderItemLineForTableViewModel> OrderItemLineItemViewModels
        {
            get => _orderItemLineItemViewModels;
            set
            {
                SetProperty(ref _orderItemLineItemViewModels, value);
                // A null list is counted as 0, so the count label stays valid when the rows are
                // cleared.
                TotalOrderItemCount = value?.Count ?? 0;
            }
        }

        public List<SalesOrderIdItemViewModel> SalesOrderIdItemViewModels
        {
            get => _salesOrderIdItemViewModels;
            set
            {
                SetProperty(ref _salesOrderIdItemViewModels, value);
                TotalSalesOrderIdItemCount = value?.Count ?? 0;
            }
        }

        public bool IsPriceQuestionMarkShown { get => _isPriceQuestionMarkShown; set => SetProperty(ref _isPriceQuestionMarkShown, value); }

        /// <summary>
        /// Each command is created on first access and then reused from its backing field, so
        /// bindings always receive the same instance.
        /// </summary>
        public ICommand ToggleCustomerInfoCommand { get => _collapseCustomerInfoCommand ?? (_collapseCustomerInfoCommand = new MvxLockedButtonCommand(ToggleCustomerInfo)); }

        public ICommand ToggleOrderInfoCommand { get => _toggleOrderInfoCommand ?? (_toggleOrderInfoCommand = new MvxLockedButtonCommand(ToggleOrderInfo)); }

        public ICommand CallHotline1Command { get => _callHotline1Command ?? (_callHotline1Command = new MvxLockedButtonCommand(CallHotline1)); }

        public ICommand CallHotline2Command { get => _callHotline2Command ?? (_callHotline2Command = new MvxLockedButtonCommand(CallHotline2)); }

        public ICommand EditOrderCommand { get => _editOrderCommand ?? (_editOrderCommand = new MvxLockedButtonCommand(EditOrder)); }

        public ICommand OrderHistoryCommand { get => _orderHistoryCommand ?? (_orderHistoryCommand = new MvxLockedButtonCommand(OpenHistory)); }

        public ICommand CopyOrderCommand { get => _copyOrderCommand ?? (_copyOrderCommand = new MvxLockedButtonCommand(CopyOrder)); }

        public ICommand DownloadAllBarcodesCommand { get => _downloadAllBarcodesCommand ?? (_downloadAllBarcodesCommand = new MvxLockedButtonCommand(DownloadAllBarcodes)); }

        public ICommand ViewUpdatingProductCodePriceCommand { get => _viewUpdatingProductCodePriceCommand ?? (_viewUpdatingProductCodePriceCommand = new MvxLockedButtonCommand(ViewUpdatingProductCodePrices)); }

        public ICommand ViewNoteHistoryCommand { get => _viewNoteHistoryCommand ?? (_viewNoteHistoryCommand = new MvxLockedButtonCommand(OnViewNoteHistoryCommand)); }

        /// <summary>
        /// Registering on the recent stack here is paired with the pop in OnBackMessage when a back
        /// message names this instance.
        /// </summary>
        public BaseOrderDetailViewModel(IOrderService orderService)
        {
            _orderService = orderService;
            ChildMasterViewModel.PushViewModelToRecentStackOfCompletingOrder(this);
        }

        /// <summary>
        /// Runs on every activation, so returning to this screen resets the master's title and
        /// header icons and fetches the order again.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.UpdateTitle(Strings["OrderDetail"].ToUpper(), false);
            ChildMasterViewModel.IsUnreadAnswerIconShown = false;
            ChildMasterViewModel.IsCartIconShown = false;
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
            GetOrderDetails(_orderId);
        }

        protected internal override void OnBackMessage(BackMessage obj)
        {
            base.OnBackMessage(obj);
            // Other back messages reach this handler too; only the one naming this instance
            // removes it from the recent stack.
            if (obj?.ViewModel == this)
            {
                ChildMasterViewModel.PopViewModelFromRecentStackOfCompletingOrder(this);
            }
        }

        /// <summary>
        /// Overridden with an empty body, so this view model performs no event unregistration of
        /// its own.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Only stores the id here; the actual load happens in OnActive, while the read flag is
        /// updated on a thread-pool task that is not awaited so Prepare returns at once.
        /// </summary>
        public override void Prepare(Guid orderId)
        {
            _orderId = orderId;
            Task.Run(async () =>
            {
                await _orderService.UpdateIsReadFlagOnOrder(orderId);
            });
        }

        /// <summary>
        /// Async void, so callers cannot await it; the indicator covers only the fetch, and on a
        /// null response the user is told the server failed and the screen closes before any
        /// property is touched.
        /// </summary>
        private async void GetOrderDetails(Guid orderId)
        {
            ChildMasterViewModel.ShowIndicator(null);
            _orderDetail = await _orderService.GetOrder(orderId);
            ChildMasterViewModel.HideIndicator();

            if (_orderDetail == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                Close();
                return;
            }

            // The hotline section shows when at least one hotline number exists, and each line's
            // caption and visibility is then set on its own.
            if (_orderDetail.Hotline1.Hotline == null && _orderDetail.Hotline2.Hotline == null)
            {
                IsHotlineShown = false;
            }
            else
            {
                IsHotlineShown = true;
                if (_orderDetail.Hotline1.Hotline == null)
                {
                    IsHotline1Shown = false;
                }
                else
                {
                    LblHotLine1 = _orderDetail.Hotline1.Caption;
                    IsHotline1Shown = true;
                }
                if (_orderDetail.Hotline2.Hotline == null)
                {
                    IsHotline2Shown = false;
                }
                else
                {
                    LblHotLine2 = _orderDetail.Hotline2.Caption;
                    IsHotline2Shown = true;
                }
            }

            // Edit is offered only to the order's creator and only while the order is still Saved;
            // copy depends on role alone, except that a sales accountant needs an order belonging
            // to rep sales.
            var isMyOrder = DataModel.CurrentUser.Id == _orderDetail.CreatorId;;

            CanEdit = isMyOrder && _orderDetail.OrderStatus == OrderStatus.Saved;
            CanCopy = DataModel.CurrentUser.Role == UserRole.Rep || ((DataModel.CurrentUser.Role == UserRole.SalesAccountant && _orderDetail.IsBelongToRepSales));

            OrderName = string.Format(Strings["OrderName"], _orderDetail.ConfirmCode);
            var sendTimeToAppear = _orderDetail.CreatedTime;
            CreatedTime = sendTimeToAppear.ToString("dd/MM/yyyy HH:mm");

            var orderNumberCount = _orderDetail.OrderNumbers.Count;
            // The plural suffix is added only in English: 1 order number gives an empty suffix, 3
            // gives "s", and other languages always get an empty suffix.
            OrderNumber = string.Format(Strings["TotalOrderNumber"], orderNumberCount, DataModel.Language == LanguageType.English ? orderNumberCount > 1 ? "s" : "" : "");

            // Because && binds tighter than ||, the count test applies only to Rejected: Deposit,
            // Confirmed and Closed always show the numbers, while Rejected shows them only when at
            // least one number exists.
            IsOrderNumberShown = _orderDetail.OrderStatus == OrderStatus.Deposit
                                 || _orderDetail.OrderStatus == OrderStatus.Confirmed
                                 || _orderDetail.OrderStatus == OrderStatus.Closed
                                 || _orderDetail.OrderStatus == OrderStatus.Rejected && orderNumberCount > 0;

            SalesOrderIdItemViewModels = _orderDetail.OrderNumbers.Select((n) =>
            {
                return new SalesOrderIdItemViewModel(n.OrderNumber, n.ERPOrderStatus);
            }).ToList();
            // A missing original total is shown as 0 in the user's country currency rather than
            // left blank.
            EstimatedAmount = CurrencyHelper.GetPriceStringWithSuffix(_orderDetail.TotalOriginalPrice ?? 0, DataModel.CurrentUser.Country);
            PaymentAmount = CurrencyHelper.GetPriceStringWithSuffix(_orderDetail.PaymentAmount, DataModel.CurrentUser.Country);
            TotalWeight = WeightUnitHelper.GetWeightValueWithSuffixAndUnit(_orderDetail.TotalWeight, DataModel.CurrentUser.WeightUnit, "(", ")");
            TakingArea = _orderDetail.FactoryName;
            FullName = _orderDetail.CustomerName;
            Phone = _orderDetail.PhoneNumber;
            DeliveryAddress = _orderDetail.ShippingAddress;
            DeliveryDate = _orderDetail.DeliveryDate?.ToString("dd/MM/yyyy");
            // A missing note falls back to the localized no-note text, whereas a missing delivery
            // date leaves DeliveryDate null.
            OrderNote = _orderDetail.Note ?? Strings["NoNote"];
            ReceivedBy = _orderDetail.SaleAccountantName;
            StatusText = EvbeNex.Core.Helpers.OrderHelper.GetOrderStatusText(_orderDetail.OrderStatus);
            StatusColor = EvbeNex.Core.Helpers.OrderHelper.GetOrderStatusColor(_orderDetail.OrderStatus);
            InitOrderItemLines(_orderDetail.OrderDetails);
            SalesAccountantNote = _orderDetail.SaleAccountantComment;
            // Uses whitespace checking, so a receiver name of only spaces hides the received row.
            IsReceivedShown = !string.IsNullOrWhiteSpace(ReceivedBy);

            // Builds the status-specific note text; ToggleNotifyNote below decides separately
            // whether it is visible, so both switches must agree when a status is added.
            switch (_orderDetail.OrderStatus)
            {
                case OrderStatus.Sent:
                case OrderStatus.Updated:
                    {
                        // Only lines with a requested delivery date contribute; the helper turns
                        // them into a distinct, sorted list for the estimated-date text.
                        var dates = _orderDetail.OrderDetails.Where(o => o.RequestedDeliveryDate != null).Select(o => o.RequestedDeliveryDate.Value).ToList();
                        NotifyNote = string.Format(Strings["EstimatedDateOn"], DateTimeHelper.GetDistinctAndSortedDateList(dates));
                        break;
                    }
                case OrderStatus.Deposit:
                    {
                        // The deposit text, with the confirmed amount (0 when missing) and
                        // customer code, appears only if the order allows viewing that amount;
                        // otherwise it is empty.
                        NotifyNote = _orderDetail.CanViewConfirmedDepositAmount ? string.Format(Strings["OrderDepositAmountNote"], CurrencyHelper.GetPriceStringWithSuffix(_orderDetail.ConfirmedDepositAmount ?? 0, DataModel.CurrentUser.Country), _orderDetail.CustomerCode) : string.Empty;
                        break;
                    }
                case OrderStatus.Saved:
                case OrderStatus.Rejected:
                case OrderStatus.Confirmed:
                case OrderStatus.Closed:
                    {
                        NotifyNote = string.Empty;
                        break;
                    }
                default:
                    {
                        NotifyNote = string.Empty;
                        break;
                    }
            }

            // Selects product codes of lines whose total price is exactly zero; these drive both
            // the price question mark and the pricing popup.
            _noPriceProductCodes = _orderDetail.OrderDetails.Where(od => od.TotalPrice == 0 && od.TotalPrice != null).Select(od => od.ProductCode);
            IsNotifyNoteShown = ToggleNotifyNote(_orderDetail.OrderStatus);
            IsEstimatedAmountShown = ToggleEstimatedAmount(_orderDetail.PaymentAmount, _orderDetail.OrderStatus);

            // Under normal pricing the question mark shows only when some line has a zero total;
            // quotation pricing always shows it, and any other strategy leaves the previous value
            // unchanged.
            if (_orderDetail.PricingStrategy == PricingStrategy.NormalPricing)
            {
                IsPriceQuestionMarkShown = _noPriceProductCodes.Any();
            }
            else if (_orderDetail.PricingStrategy == PricingStrategy.QuotationPricing)
            {
                IsPriceQuestionMarkShown = true;
            }
        }

        /// <summary>
        /// Mirrors the NotifyNote switch: Sent and Updated always show the note, Deposit shows it
        /// only when the deposit amount may be viewed, and every other status hides it.
        /// </summary>
        private bool ToggleNotifyNote(OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Sent:
                case OrderStatus.Updated:
                    return true;
                case OrderStatus.Deposit:
                    return _orderDetail.CanViewConfirmedDepositAmount;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Decides visibility from status and payment amount; for example Rejected with payment 0
        /// shows the estimate, Rejected with 150 falls to the default and hides it, and Confirmed
        /// shows it only when payment is below 0.
        /// </summary>
        private bool ToggleEstimatedAmount(double paymentAmount, OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Sent:
                case OrderStatus.Updated:
                case OrderStatus.Saved:
                    return true;
                case OrderStatus.Rejected when paymentAmount <= 0:
                    return true;
                case OrderStatus.Deposit:
                case OrderStatus.Confirmed:
                case OrderStatus.Closed:
                    return paymentAmount < 0;
                default:
                    return false;
            }
        }

        private void ToggleCustomerInfo()
        {
            IsCustomerInfoShown = !IsCustomerInfoShown;
        }

        private void ToggleOrderInfo()
        {
            IsOrderInfoShown = !IsOrderInfoShown;
        }

        private void CallHotline1()
        {
            // Checks only that the hotline entry exists; the dial request receives an empty
            // display name and the stored number.
            if (_orderDetail.Hotline1 != null)
            {
                Mvx.IoCProvider.Resolve<IMvxPhoneCallTask>().MakePhoneCall(string.Empty, _orderDetail.Hotline1.Hotline);
            }
            else
            {
                ChildMasterViewModel.ShowMessage(Strings["UnavailableHotline"]);
            }
        }

        private void CallHotline2()
        {
            if (_orderDetail.Hotline2 != null)
            {
                Mvx.IoCProvider.Resolve<IMvxPhoneCallTask>().MakePhoneCall(string.Empty, _orderDetail.Hotline2.Hotline);
            }
            else
            {
                ChildMasterViewModel.ShowMessage(Strings["UnavailableHotline"]);
            }
        }

        /// <summary>
        /// Requires a signed-in user allowed to order; the CanEdit flag set during load is not
        /// checked again here.
        /// </summary>
        private void EditOrder()
        {
            if (DataModel.CurrentUser == null || !DataModel.CurrentUser.AllowOrder)
            {
                ChildMasterViewModel.ShowMessage(Strings["NoPermissionToEditOrder"]);
                return;
            }
            CloneOrder(isEdit: true);
        }

        private void CopyOrder()
        {
            if (DataModel.CurrentUser == null || !DataModel.CurrentUser.AllowOrder)
            {
                ChildMasterViewModel.ShowMessage(Strings["NoPermissionToCopyOrder"]);
                return;
            }
            CloneOrder(isEdit: false);
        }

        private void OpenHistory()
        {
            NavigationService.Navigate<PopupOrderHistoryViewModel, Guid>(_orderId);
        }

        /// <summary>
        /// Rebuilds order lines from the loaded detail, sorted by product code, then opens either
        /// the edit flow or a new order seeded from this one.
        /// </summary>
        private async void CloneOrder(bool isEdit)
        {
            // Missing unit price and weight become 0; a line without a requested date gets a fresh
            // estimate from the user's country and the order's added days, an edit keeps the
            // original date, and a copy derives a new date from the original date and the order's
            // creation time.
            var orderItemLines = _orderDetail.OrderDetails.OrderBy(d => d.ProductCode).Select(
                d => new OrderItemLineModel(0, d.ProductCodeDto.Id, d.ProductCode, d.OrderType, d.UnitPrice ?? 0,
                                             d.ProductCodeDto.Weight ?? 0,
                                             !d.RequestedDeliveryDate.HasValue ?
                                                EvbeNex.Shared.Helpers.OrderHelper.GetEstimatedDeliveryDate(DataModel.CurrentUser.Country, _orderDetail.AddedDaysForRDD) :
                                                (isEdit ?
                                                    d.RequestedDeliveryDate.Value :
                                                    EvbeNex.Shared.Helpers.OrderHelper.GetRequestedDeliveryDateForCopyOrder(d.RequestedDeliveryDate.Value,
                                                                                            _orderDetail.CreatedTime,
                                                                                            DataModel.CurrentUser.Country)),
                                             d.OrderType == OrderType.Quantity ? d.Quantity.Value : (int)d.TotalWeight.Value));

            // Only lines that report a stock value produce a stock entry, keyed by product code.
            var stockList = _orderDetail.OrderDetails.Where(d => d.Stock != null).Select((d) => new Stock(d.ProductCode, d.Stock.Value));
            var salesOrgCode = new BaseCustomerCodeDto
            {
                ERPCustomerCode = _orderDetail.CustomerCode,
                Id = _orderDetail.CustomerCodeId,
                AddedDaysForRDD = _orderDetail.AddedDaysForRDD
            };
            if (isEdit)
            {
                // The edit model also receives the full loaded response, which the copy branch
                // does not pass.
                var editOrderModel = new EditOrderModel(salesOrgCode, orderItemLines, stockList, _orderDetail);
                editOrderModel.RefreshProductCodeOrdinals(0);
                await NavigationService.Navigate<EditOrderViewModel, OrderModel>(editOrderModel);
            }
            else
            {
                var orderModel = new OrderModel(salesOrgCode, orderItemLines, stockList);
                orderModel.RefreshProductCodeOrdinals(0);
                // The copy replaces the shared order held in DataModel, and navigation then passes
                // that shared model rather than the local one.
                DataModel.ReplaceOrder(orderModel);
                await NavigationService.Navigate<OrderViewModel, OrderModel>(DataModel.OrderModel);
            }
        }

        /// <summary>
        /// Generates a barcode image for every order number's QR code, then saves them one by one,
        /// stopping at the first failure.
        /// </summary>
        private void DownloadAllBarcodes()
        {
            ChildMasterViewModel.ShowIndicator(null);
            var barcodeString = _orderDetail.OrderNumbers.Select(n => n.QRCode).ToList();
            var images = new List<byte[]>();
            foreach (var qrcode in barcodeString)
            {
                images.Add(Mvx.IoCProvider.Resolve<IBarcodeHelper>().GenerateBarcodeWithText(qrcode));
            }
            // The indicator covers only image generation; saving happens after it is hidden.
            ChildMasterViewModel.HideIndicator();
            // An order with no order numbers produces no images and is reported as a failed save.
            if (images.Count == 0)
            {
                ChildMasterViewModel.ShowMessage(Strings["CannotSaveBarcode"]);
                return;
            }
            string message = null;
            foreach (var image in images)
            {
                // Images saved before a failing one stay saved, since the loop returns without
                // undoing earlier saves.
                if (image == null || image.Length == 0)
                {
                    ChildMasterViewModel.ShowMessage(Strings["CannotSaveBarcode"]);
                    return;
                }

                // The name uses a 12-hour clock plus milliseconds, so successive saves in the same
                // loop normally get different names.
                var barcodeName = "Barcode_" + DateTime.Now.ToString("ddMMyyyyhhmmfff");

                try
                {
                    message = Mvx.IoCProvider.Resolve<IStorageHelper>().SavePhoto(image, barcodeName);
                }
                catch (UnauthorizedAccessException)
                {
                    ChildMasterViewModel.ShowMessage(Strings["StoragePermissionRequired"]);
                    return;
                }

                // A null result from the storage helper is treated as a failed save for that
                // image.
                if (message == null)
                {
                    ChildMasterViewModel.ShowMessage(Strings["CannotSaveBarcode"]);
                    return;
                }
            }
            // Only the message from the last successful save is shown, once, after all images are
            // stored.
            ChildMasterViewModel.ShowMessage(message);
        }

        /// <summary>
        /// Normal pricing opens the list of zero-priced product codes only when there is at least
        /// one; quotation pricing opens a single-button popup with the subclass note; other
        /// strategies do nothing.
        /// </summary>
        private async void ViewUpdatingProductCodePrices()
        {
            if (_orderDetail.PricingStrategy == PricingStrategy.NormalPricing)
            {
                if (_noPriceProductCodes.Any())
                {
                    await NavigationService.Navigate<PopupUpdatingProductCodePriceViewModel,
                                                     IEnumerable<string>, bool>(_noPriceProductCodes);
                }
            }
            else if (_orderDetail.PricingStrategy == PricingStrategy.QuotationPricing)
            {
                var header = Strings["OrderNote"].ToUpper();
                var message = GetEstimatedAmountNote();
                await NavigationService.Navigate<BasePopupViewModel, PopupContainer, bool>(
                    new PopupContainer(header, message, NumberOfPopupButton.One));
            }
        }

        private void OnViewNoteHistoryCommand()
        {
            // The note history popup receives the order id as a string, not the loaded note text.
            NavigationService.Navigate<PopupOrderNoteViewModel, string>(_orderId.ToString());
        }
    }
}
