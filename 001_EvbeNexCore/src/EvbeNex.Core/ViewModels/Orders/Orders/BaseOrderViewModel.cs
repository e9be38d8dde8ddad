/*
 * Base view model for the order-building step. Prepare takes an OrderModel and mirrors its
 * ItemLines collection into OrderItemLineForOrderViewModel wrappers at matching indexes. A
 * product-count and total-weight summary is recomputed as lines are added, removed or edited.
 * Customer codes are fetched on prepare and can be changed through a popup; each chosen code
 * triggers a factory load into DataModel.FactoryDtos. The add and remove clicks on a line wrapper
 * change only OrderModel and leave the wrapper list to the ItemLines collection-changed handler.
 * Purchase runs validation, may ask to confirm non-working delivery dates, and then navigates to
 * the complete-order view.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Orders.CompleteOrders;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System.ComponentModel;

namespace EvbeNex.Core.ViewModels.Orders.Orders
{
    public abstract class BaseOrderViewModel : ChildDetailViewModel<OrderModel>
    {
        private readonly ICustomerCodeService _customerCodeService;
        private readonly IFactoryService _factoryService;

        #region properties

        /// <summary>
        /// Suggested requested delivery date that is passed to the product popup. It is set to the
        /// earliest date returned by that popup, or to the new date of any line whose
        /// RequestedDeliveryDate changes. It is cleared when the last line is removed.
        /// </summary>
        private DateTime? _suggestedRequestedDateValue;

        /// <summary>
        /// Fills the localized short weight label with the localized display name of the current
        /// user's weight unit.
        /// </summary>
        public string WeightTitle => string.Format(Strings["ProductWeightShort"], Strings[EnumHelper.GetDisplayValue(DataModel.CurrentUser.WeightUnit)]);

        private OrderModel _orderModel;
        public OrderModel OrderModel
        {
            get => _orderModel;
            set => SetProperty(ref _orderModel, value);
        }

        private bool _isProductListShown;
        public bool IsProductListShown
        {
            get => _isProductListShown;
            set => SetProperty(ref _isProductListShown, value);
        }

        private bool _isMultipleCode;
        public bool IsMultipleCode
        {
            get => _isMultipleCode;
            set => SetProperty(ref _isMultipleCode, value);
        }

        /// <summary>
        /// Kept index-aligned with OrderModel.ItemLines, so a wrapper's position is also its line's
        /// position in the model; the add, remove and range-removal code all depend on this.
        /// </summary>
        private MvxObservableCollection<OrderItemLineForOrderViewModel> _orderItemLineViewModels = new MvxObservableCollection<OrderItemLineForOrderViewModel>();
        public MvxObservableCollection<OrderItemLineForOrderViewModel> OrderItemLineViewModels
        {
            get => _orderItemLineViewModels;
            set => SetProperty(ref _orderItemLineViewModels, value);
        }

        private string _numberOfProducts;
        public string NumberOfProducts
        {
            get => _numberOfProducts;
            set => SetProperty(ref _numberOfProducts, value);
        }
        
        private string _totalWeight;
        public string TotalWeight 
        {
            get => _totalWeight;
            set => SetProperty(ref _totalWeight, value);
        }

        private MvxCommand _selectCustomerCodeCommand;
        /// <summary>
        /// Each command is created once on first access and then reused.
        /// </summary>
        public MvxCommand SelectCustomerCodeCommand => _selectCustomerCodeCommand ?? (_selectCustomerCodeCommand = new MvxLockedButtonCommand(OnSelectCustomerCodeCommand));

        private MvxCommand _addProductCommand;
        public MvxCommand AddProductCommand => _addProductCommand ?? (_addProductCommand = new MvxLockedButtonCommand(OnAddProductClickCommand));

        private MvxCommand _purchaseCommand;
        public MvxCommand PurchaseCommand => _purchaseCommand ?? (_purchaseCommand = new MvxLockedButtonCommand(OnPurchaseClickCommand));
        public string OrderStep => Strings["OrderStep"].ToUpper();
        #endregion
        /// <summary>
        /// Pushes this instance onto the master's completing-order stack; OnBackMessage pops it
        /// again. OrderModel is still null here because it is only assigned in Prepare.
        /// </summary>
        public BaseOrderViewModel(ICustomerCodeService customerCodeService, IFactoryService factoryService)
        {
            _customerCodeService = customerCodeService;
            _factoryService = factoryService;
            ChildMasterViewModel.PushViewModelToRecentStackOfCompletingOrder(this);
        }

        public override void OnActive()
        {
            base.OnActive();

            ChildMasterViewModel.Title = Strings["Order"].ToUpper();
            ChildMasterViewModel.IsUnreadAnswerIconShown = false;
            ChildMasterViewModel.IsCartIconShown = false;
            ChildMasterViewModel.LeftIconType = MenuIcon.Back;
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
        }

        /// <summary>
        /// Only a back message aimed at this instance detaches handlers and pops it from the stack;
        /// every message still reaches the base handler.
        /// </summary>
        protected internal override void OnBackMessage(BackMessage obj)
        {
            if (obj != null && obj.ViewModel == this)
            {
                UnRegisterEvent();
                ChildMasterViewModel.PopViewModelFromRecentStackOfCompletingOrder(this);
            }

            base.OnBackMessage(obj);
        }

        /// <summary>
        /// Subscribes to the collection and to each existing line before the wrappers are built, so
        /// later edits keep the summary current. InitCustomerCodes is async void and not awaited,
        /// so the wrappers and summary are built while the customer-code request is still running.
        /// </summary>
        public override void Prepare(OrderModel orderModel)
        {
            OrderModel = orderModel;

            OrderModel.ItemLines.CollectionChanged += OnOrderItemLinesCollectionChanged;

            foreach (var item in OrderModel.ItemLines)
            {
                item.PropertyChanged += OnOrderItemLineModelPropertyChanged;
            }

            InitCustomerCodes(OrderModel.CustomerCode);

            InitProductOrderItemViewModels(OrderModel.ItemLines);
        }

        /// <summary>
        /// Resolves the customer-code service from the container instead of using the injected
        /// field. On a non-OK status it only hides the indicator, leaving CustomerCode and
        /// IsMultipleCode unchanged. OrderHelper chooses the code to use from the previous
        /// selection and the fetched list. IsMultipleCode is true for two or more codes and false
        /// for one. The factory load is not awaited, so the indicator can hide before the factories
        /// arrive.
        /// </summary>
        protected async void InitCustomerCodes(BaseCustomerCodeDto selectedCustomerCode)
        {
            ChildMasterViewModel.ShowIndicator();
            var response = await Mvx.IoCProvider.Resolve<ICustomerCodeService>().GetCustomerCodesOfUser();

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                ChildMasterViewModel.HideIndicator();
                return;
            }
            var latestSelectedCustomerCode = EvbeNex.Core.Helpers.OrderHelper.GetLatestSelectedCustomerCode(selectedCustomerCode, response.Data);
            OrderModel.CustomerCode = latestSelectedCustomerCode;
            IsMultipleCode = response.Data.Count > 1;
            if (OrderModel.CustomerCode != null)
            {
                InitFactoriesOfSelectedCustomerCode(OrderModel.CustomerCode.Id);
            }

            ChildMasterViewModel.HideIndicator();
        }


        /// <summary>
        /// The collection is replaced only when there are lines; for an empty input the existing
        /// collection stays as it is. The summary is recomputed in both cases.
        /// </summary>
        protected void InitProductOrderItemViewModels(IEnumerable<OrderItemLineModel> orderItemLineModels)
        {
            if (orderItemLineModels.Any())
            {
                OrderItemLineViewModels = new MvxObservableCollection<OrderItemLineForOrderViewModel>(orderItemLineModels.Select(i => new OrderItemLineForOrderViewModel(i)));

                foreach (var productOrderItemViewModel in OrderItemLineViewModels)
                {
                    productOrderItemViewModel.OrderItemLineAddEventClicked += OnAddOrderItemLineEventClicked;
                    productOrderItemViewModel.OrderItemLineRemoveEventClicked += OnRemoveOrderItemLineEventClicked;
                }
            }

            UpdateSummary();
        }

        /// <summary>
        /// Keeps the wrappers in step with ItemLines. For an Add, wrappers are inserted from
        /// NewStartingIndex onward: two items added at index 2 land at 2 and 3. For a Remove, the
        /// same range is dropped. Replace, Move and Reset are not mirrored; for them only the
        /// summary is refreshed.
        /// </summary>
        void OnOrderItemLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        var index = e.NewStartingIndex;
                        foreach (OrderItemLineModel newItem in e.NewItems)
                        {
                            // New lines get the property handler so that their quantity or date
                            // edits update the total weight.
                            newItem.PropertyChanged += OnOrderItemLineModelPropertyChanged;

                            var orderItemLineViewModel = new OrderItemLineForOrderViewModel(newItem);
                            orderItemLineViewModel.OrderItemLineAddEventClicked += OnAddOrderItemLineEventClicked;
                            orderItemLineViewModel.OrderItemLineRemoveEventClicked += OnRemoveOrderItemLineEventClicked;

                            // With no collection yet, a new one is created holding the first
                            // wrapper. Later items in the same event then go through the Insert
                            // branch.
                            if (OrderItemLineViewModels == null)
                            {
                                OrderItemLineViewModels = new MvxObservableCollection<OrderItemLineForOrderViewModel>
                                {
                                    orderItemLineViewModel
                                };
                                index++;
                            }
                            else
                            {
                                OrderItemLineViewModels.Insert(index++, orderItemLineViewModel);
                            }
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        var oldItems = e.OldItems;
                        foreach (var oldItem in oldItems)
                        {
                            ((OrderItemLineModel)oldItem).PropertyChanged -= OnOrderItemLineModelPropertyChanged;
                        }

                        int oldStartingIndex = e.OldStartingIndex;
                        // Removes the wrappers by position, which is only correct while the
                        // wrappers stay aligned with ItemLines.
                        OrderItemLineViewModels?.RemoveRange(oldStartingIndex, oldItems.Count);

                        if (OrderItemLineViewModels == null || !OrderItemLineViewModels.Any())
                        {
                            // With no lines left, the next product popup opens without a suggested
                            // date.
                            _suggestedRequestedDateValue = null;
                        }
                    }
                    break;
            }

            UpdateSummary();
        }

        /// <summary>
        /// Any property change on a line recomputes the total weight. A RequestedDeliveryDate
        /// change also becomes the new suggested date.
        /// </summary>
        private void OnOrderItemLineModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("RequestedDeliveryDate"))
            {
                _suggestedRequestedDateValue = ((OrderItemLineModel)sender).RequestedDeliveryDate;
            }

            UpdateTotalWeight();
        }

        /// <summary>
        /// Inserts a new model line directly after the clicked one: a click on the wrapper at index
        /// 1 inserts at 2. The new line copies the product code, order type, unit price and package
        /// weight, and gets quantity 0. Its date is the estimated delivery date for the user's
        /// country plus the customer code's AddedDaysForRDD, so OrderModel.CustomerCode must be
        /// set.
        /// </summary>
        private void OnAddOrderItemLineEventClicked(object sender, EventArgs e)
        {
            if (sender is OrderItemLineForOrderViewModel args)
            {
                var orderProductItemIndex = OrderItemLineViewModels.IndexOf(args);
                OrderModel.InsertOrderItemLine(orderProductItemIndex + 1, args.OrderItemLineModel.ProductCodeId, args.OrderItemLineModel.ProductCode, args.OrderItemLineModel.OrderType, args.OrderItemLineModel.UnitPrice, args.OrderItemLineModel.PackageWeight, EvbeNex.Shared.Helpers.OrderHelper.GetEstimatedDeliveryDate(DataModel.CurrentUser.Country, OrderModel.CustomerCode.AddedDaysForRDD), 0);
            }
        }

        /// <summary>
        /// Removes the model line at the clicked wrapper's index; the collection-changed handler
        /// then drops the wrapper.
        /// </summary>
        private void OnRemoveOrderItemLineEventClicked(object sender, EventArgs e)
        {
            if (sender is OrderItemLineForOrderViewModel args)
            {
                var orderProductItemIndex = OrderItemLineViewModels.IndexOf(args);
                OrderModel.RemoveOrderItemLine(orderProductItemIndex);
            }
        }

        /// <summary>
        /// Requires a customer code with a non-empty ERP code. The popup returns an OrderedProduct,
        /// or null when nothing is added. Each requested-date entry is accumulated into the order,
        /// and a missing product weight counts as 0. The suggestion becomes the earliest date:
        /// entries on the 12th and the 10th give the 10th. The confirmation shows only when the
        /// product has at least one date entry.
        /// </summary>
        private async void OnAddProductClickCommand()
        {
            if (OrderModel.CustomerCode == null || string.IsNullOrEmpty(OrderModel.CustomerCode.ERPCustomerCode))
            {
                ChildMasterViewModel.ShowMessage(Strings["CustomerCodeRequired"]);
                return;
            }

            var addedProduct = await NavigationService.Navigate<PopupOrderProductViewModel, OrderPopupModel, OrderedProduct>(new OrderPopupModel(null, OrderModel.CustomerCode.AddedDaysForRDD, OrderModel.CustomerCode.Id, _suggestedRequestedDateValue));

            if (addedProduct != null)
            {
                if (addedProduct.RequestedDeliveryDateItems != null && addedProduct.RequestedDeliveryDateItems.Any())
                {
                    _suggestedRequestedDateValue = addedProduct.RequestedDeliveryDateItems.Min(r => r.RequestedDeliveryDate);

                    foreach (var item in addedProduct.RequestedDeliveryDateItems)
                    {
                        OrderModel.AccumulateOrderItemLine(addedProduct.ProductCode.Id, addedProduct.ProductCode.Code, addedProduct.ProductCode.OrderType, addedProduct.UnitPrice, addedProduct.ProductCode.Weight.GetValueOrDefault(), item.RequestedDeliveryDate.GetValueOrDefault(), item.Quantity);
                    }

                    // Stock is recorded per product code, and only when the popup returned a stock
                    // value.
                    if (addedProduct.Stock.HasValue)
                    {
                        OrderModel.AddStockItem(addedProduct.ProductCode.Code, addedProduct.Stock.Value);
                    }

                    ChildMasterViewModel.ShowMessage(Strings["ProductAddedToOrder"]);
                }
            }
        }

        /// <summary>
        /// Sums SumWeight over all wrappers, treating a null collection as 0. The result is
        /// formatted in the user's weight unit inside parentheses.
        /// </summary>
        private void UpdateTotalWeight()
        {
            var totalWeight = OrderItemLineViewModels?.Sum(k => k.OrderItemLineModel.SumWeight) ?? 0;

            TotalWeight = WeightUnitHelper.GetWeightValueWithSuffixAndUnit(totalWeight, DataModel.CurrentUser.WeightUnit, "(", ")");
        }

        private void UpdateSummary()
        {
            UpdateTotalWeight();

            // Counts distinct product codes, so two lines of one product on different dates count
            // as 1.
            var count = OrderItemLineViewModels?.Select(i => i.OrderItemLineModel.ProductCode).Distinct().Count() ?? 0;
            // For English the plural suffix is "s" only when the count is above 1 (1 gives "", 3
            // gives "s"); other languages always get an empty suffix.
            NumberOfProducts = string.Format(Strings["NumberOfOrderProducts"], count, DataModel.Language == LanguageType.English ? count > 1 ? "s" : "" : "");
            IsProductListShown = !CheckEmptyOrder();
        }

        private void NavigateToCompleteOrderView()
        {
            NavigationService.Navigate<BaseCompleteOrderViewModel, OrderModel>(OrderModel);
        }
        /// <summary>
        /// Fetches the user's codes and opens the selection popup with the current code
        /// preselected. A null result, such as a cancel, keeps the current code. On a non-OK fetch
        /// it returns after hiding the indicator.
        /// </summary>
        private async void OnSelectCustomerCodeCommand()
        {
            ChildMasterViewModel.ShowIndicator();
            var response = await _customerCodeService.GetCustomerCodesOfUser();

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                ChildMasterViewModel.HideIndicator();
                return;
            }

            var customerCodePopupModel = new CustomerCodePopupModel()
            {
                CustomerCodes = response.Data,
                SelectedCustomerCode = OrderModel.CustomerCode
            };

            ChildMasterViewModel.HideIndicator();

            var selectedCustomerCode = await NavigationService.Navigate<PopupSelectCustomerCodeViewModel, CustomerCodePopupModel, BaseCustomerCodeDto>(customerCodePopupModel);

            if (selectedCustomerCode == null)
                return;

            OrderModel.CustomerCode = selectedCustomerCode;

            if (OrderModel.CustomerCode != null)
            {
                // The factory load is not awaited, so this indicator is hidden again at once.
                ChildMasterViewModel.ShowIndicator();
                InitFactoriesOfSelectedCustomerCode(OrderModel.CustomerCode.Id);
                ChildMasterViewModel.HideIndicator();
            }
        }

        /// <summary>
        /// On success, replaces the shared DataModel.FactoryDtos with the selected code's
        /// factories. On failure the previous list stays and the indicator is hidden.
        /// </summary>
        private async void InitFactoriesOfSelectedCustomerCode(Guid selectedCustomerCodeId)
        {
            var response = await _factoryService.GetFactoriesBasedOnCustomerCodeId(selectedCustomerCodeId);

            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                ChildMasterViewModel.HideIndicator();
                return;
            }

            DataModel.FactoryDtos = response.Data;
        }

        /// <summary>
        /// Steps run in order: customer-code check, then validation, which shows only the first
        /// failing rule, then the non-working-day confirmation, then navigation. Choosing not to
        /// confirm stops before the complete-order view.
        /// </summary>
        private async void OnPurchaseClickCommand()
        {
            if (OrderModel.CustomerCode == null || string.IsNullOrEmpty(OrderModel.CustomerCode.ERPCustomerCode))
            {
                ChildMasterViewModel.ShowMessage(Strings["CustomerCodeRequired"]);
                return;
            }

            var errorValidationMessage = ValidateOrder();

            if (errorValidationMessage != null)
            {
                await NavigationService.Navigate<PopupInvalidOrderViewModel, OrderValidationMessage>(errorValidationMessage);
                return;
            }

            var nonWorkingRDD = GetNonWorkingReqDeliveryDates();

            var nonWorkingDateProductCodes = GetNonWorkingDateProductCodes();

            // The confirmation is shown only when both lists have entries. Its text names the
            // affected product codes and their day/month dates.
            if (nonWorkingRDD.Any() && nonWorkingDateProductCodes.Any())
            {
                var confirmOrder = await NavigationService.Navigate<PopupNonWorkingDayViewModel, BasePopupContainer, bool>(new BasePopupContainer(Strings["NonWorkingDayForRDDTitle"].ToUpper(), string.Format(Strings["NonWorkingDayForRDDContent"], string.Join(", ", nonWorkingDateProductCodes.ToArray()), string.Join(", ", nonWorkingRDD.ToArray()))));

                if (!confirmOrder)
                    return;
            }

            NavigateToCompleteOrderView();
        }

        /// <summary>
        /// Checks run in a fixed order: empty order, quantity at or below zero, past dates, then
        /// the same product twice on one date. The first failure's message and suggestion are
        /// returned, or null when all checks pass.
        /// </summary>
        private OrderValidationMessage ValidateOrder()
        {
            if (CheckEmptyOrder())
            {
                return new OrderValidationMessage(Strings["EmptyOrder"], Strings["EmptyOrderSuggestion"]);
            }

            var emptyQuantityProductCodes = GetEmptyQuantity();
            if (emptyQuantityProductCodes.Any())
            {
                return new OrderValidationMessage(string.Format(Strings["EmptyQuantity"], string.Join(", ", emptyQuantityProductCodes.ToArray())), Strings["EmptyQuantitySuggestion"]);
            }

            var notSupportedRDDProductCodes = GetPastOrInvalidReqDeliveryDateProductCodes();
            if (notSupportedRDDProductCodes.Any())
            {
                return new OrderValidationMessage(string.Format(Strings["PastOrInvalidReqDeliveryDate"], string.Join(", ", notSupportedRDDProductCodes.ToArray())), Strings["PastOrInvalidReqDeliveryDateSuggestion"]);
            }

            var duplicatedReqDeliveryDateProductCodes = GetDuplicatedReqDeliveryDateProductCodes();
            if (duplicatedReqDeliveryDateProductCodes.Any())
            {
                return new OrderValidationMessage(string.Format(Strings["DuplicatedReqDeliveryDate"], string.Join(", ", duplicatedReqDeliveryDateProductCodes.ToArray())), Strings["DuplicatedReqDeliveryDateSuggestion"]);
            }

            return null;
        }

        private bool CheckEmptyOrder()
        {
            // True when the wrapper collection is null or has no items.
            return !OrderItemLineViewModels?.Any() ?? true;
        }

        private List<string> GetEmptyQuantity()
        {
            // Lines with zero or negative quantity are reported once per product code.
            return OrderItemLineViewModels.Where(p => p.OrderItemLineModel.Quantity <= 0)
                                            .Select(p => p.OrderItemLineModel.ProductCode)
                                            .Distinct()
                                            .ToList();
        }

        private List<string> GetPastOrInvalidReqDeliveryDateProductCodes()
        {
            return OrderItemLineViewModels.Where(p =>
            {
                // Compares only the date parts against the local current date, so a line dated
                // today passes.
                return p.OrderItemLineModel.RequestedDeliveryDate.Date < DateTime.Now.Date;
            })
            .Select(p => p.OrderItemLineModel.ProductCode)
            .Distinct()
            .ToList();
        }

        /// <summary>
        /// Product codes whose requested delivery date is not a working day in the current user's
        /// country, each listed once.
        /// </summary>
        private List<string> GetNonWorkingDateProductCodes()
        {
            return OrderItemLineViewModels.Where(p => !DateTimeHelper.IsWorkingDay(p.OrderItemLineModel.RequestedDeliveryDate, DataModel.CurrentUser.Country))
                                           .Select(p => p.OrderItemLineModel.ProductCode)
                                           .Distinct()
                                           .ToList();
        }

        /// <summary>
        /// Sorts by requested date before formatting as day/month and removing duplicates, so the
        /// dates are listed in date order. Two lines on the same day give a single entry.
        /// </summary>
        private List<string> GetNonWorkingReqDeliveryDates()
        {
            return OrderItemLineViewModels.Where(p => !DateTimeHelper.IsWorkingDay(p.OrderItemLineModel.RequestedDeliveryDate.Date, DataModel.CurrentUser.Country))
                                                    .OrderBy(o => o.OrderItemLineModel.RequestedDeliveryDate)
                                                    .Select(r => r.OrderItemLineModel.RequestedDeliveryDate.ToString("dd/MM"))
                                                    .Distinct()
                                                    .ToList();
        }

        /// <summary>
        /// Groups lines by product code and the date part of the requested date, and reports each
        /// group with more than one line. Two lines of code A on the same day are flagged even if
        /// their times differ. A code duplicated on two different dates is listed twice, because no
        /// Distinct is applied.
        /// </summary>
        private List<string> GetDuplicatedReqDeliveryDateProductCodes()
        {
            List<string> productCodes = new List<string>();
            var duplicateGroups = OrderItemLineViewModels.GroupBy(i => new
            {
                i.OrderItemLineModel.ProductCode,
                i.OrderItemLineModel.RequestedDeliveryDate.Date
            })
            .Where(i => i.Count() > 1);

            if (duplicateGroups.Any())
            {
                productCodes.AddRange(duplicateGroups.Select(i => i.Key.ProductCode));
            }

            return productCodes;
        }

        /// <summary>
        /// Detaches the collection and line handlers that Prepare attached. It then removes the
        /// wrapper click handlers, and returns before that when there are no wrappers.
        /// </summary>
        protected override void UnRegisterEvent()
        {
            OrderModel.ItemLines.CollectionChanged -= OnOrderItemLinesCollectionChanged;

            foreach (var item in OrderModel.ItemLines)
            {
                item.PropertyChanged -= OnOrderItemLineModelPropertyChanged;
            }

            if (CheckEmptyOrder())
                return;

            foreach (var productOrderItemViewModel in OrderItemLineViewModels)
            {
                productOrderItemViewModel.OrderItemLineAddEventClicked -= OnAddOrderItemLineEventClicked;
                productOrderItemViewModel.OrderItemLineRemoveEventClicked -= OnRemoveOrderItemLineEventClicked;
            }
        }
    }
}
