/*
 * Shows sales-volume statistics for a filter: it keeps the current filter in _salesVolumesFilter,
 * asks the sales-volumes service for data, and turns the response into header strings, three lists
 * of item view models and chart data. Prepare, the refresh command and the filter command all end
 * in LoadData with that stored filter. The filter command first replaces the stored filter with
 * the result of a filter screen chosen by the user's role. Each list's setter keeps its count
 * property in step, and the toggle commands flip the expand flags, which the constructor sets to
 * true.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items.SalesVolumes;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Enums.SalesVolumes;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;
using EvbeNex.Core.Helpers;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    /// <summary>
    /// Abstract with only a protected constructor, so it is used only through derived view models,
    /// which may also override LoadData.
    /// </summary>
    public abstract class SalesVolumeBaseViewModel : ChildDetailViewModel<SalesVolumeFilter>
    {
        protected readonly ISalesVolumesService _salesVolumesService;
        /// <summary>
        /// Current filter for the screen. Prepare stores a clone of the incoming filter, the filter
        /// command replaces it with the filter screen's result, and refresh reloads with it
        /// unchanged.
        /// </summary>
        protected SalesVolumeFilter _salesVolumesFilter;

        /// <summary>
        /// Passed both to the max-bound calculation and to ChartData.NumberOfBaseLines, so the
        /// chart's scale and its drawn baselines use the same count.
        /// </summary>
        private const int NUMBER_OF_CHART_BASELINES = 5;

        private bool _isRefreshing;
        private string _time;
        private string _displayType;
        private string _updatedTime;
        private string _customerCode;
        private string _totalSalesVolumesQuantity;
        private ObservableCollection<double> _periodQuantities;

        private ObservableCollection<ProductCodeSalesVolumeItemViewModel> _productCodeItemViewModels;
        private bool _isShowProductCodeList;
        private int _productCodeListCount;

        private int _filterAmount;

        private ObservableCollection<ProductCategorySalesVolumeItemViewModel> _productCategoryItemViewModels;
        private bool _isShowProductCategoryList;
        private int _productCategoryListCount;

        private ObservableCollection<CustomerCodeSalesVolumeItemViewModel> _customerCodeItemViewModels;
        private bool _isShowCustomerCodeList;
        private int _customerCodeListCount;

        private ChartData _chartData;

        /// <summary>
        /// Each label looks up the localized string whose key is the property's own name and
        /// upper-cases it; the unit label below is left as is.
        /// </summary>
        public string TotalQuantity => Strings[nameof(TotalQuantity)].ToUpper();
        public string ProductCodeStatistic => Strings[nameof(ProductCodeStatistic)].ToUpper();
        public string ProductCategoryStatistic => Strings[nameof(ProductCategoryStatistic)].ToUpper();
        public string CustomerCodeStatistic => Strings[nameof(CustomerCodeStatistic)].ToUpper();
        public string SalesVolumeQuantityUnitInOneTon => Strings[nameof(SalesVolumeQuantityUnitInOneTon)];

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public string Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        public string DisplayType
        {
            get => _displayType;
            set => SetProperty(ref _displayType, value);
        }

        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }

        public string CustomerCode
        {
            get => _customerCode;
            set => SetProperty(ref _customerCode, value);
        }

        public string TotalSalesVolumesQuantity
        {
            get => _totalSalesVolumesQuantity;
            set => SetProperty(ref _totalSalesVolumesQuantity, value);
        }

        public ObservableCollection<double> PeriodQuantities
        {
            get => _periodQuantities;
            set => SetProperty(ref _periodQuantities, value);
        }

        /// <summary>
        /// The value must not be null, because the setter reads Count from the new collection right
        /// after storing it to update ProductCodeListCount.
        /// </summary>
        public ObservableCollection<ProductCodeSalesVolumeItemViewModel> ProductCodeItemViewModels
        {
            get => _productCodeItemViewModels;
            set
            {
                SetProperty(ref _productCodeItemViewModels, value);
                ProductCodeListCount = ProductCodeItemViewModels.Count;
            }
        }

        /// <summary>
        /// Backed by _isShowProductCodeList. The constructor sets it to true and
        /// ToggleProductCodeCommand flips it.
        /// </summary>
        public bool IsExpandProductCodeList
        {
            get => _isShowProductCodeList;
            set
            {
                SetProperty(ref _isShowProductCodeList, value);
            }
        }

        public int ProductCodeListCount
        {
            get => _productCodeListCount;
            set => SetProperty(ref _productCodeListCount, value);
        }

        public int FilterAmount
        {
            get => _filterAmount;
            set => SetProperty(ref _filterAmount, value);
        }

        /// <summary>
        /// Same pattern as the product-code list: setting the collection also sets
        /// ProductCategoryListCount, so null is not accepted.
        /// </summary>
        public ObservableCollection<ProductCategorySalesVolumeItemViewModel> ProductCategoryItemViewModels
        {
            get => _productCategoryItemViewModels;
            set
            {
                SetProperty(ref _productCategoryItemViewModels, value);
                ProductCategoryListCount = ProductCategoryItemViewModels.Count;
            }
        }

        public bool IsExpandProductCategoryList
        {
            get => _isShowProductCategoryList;
            set
            {
                SetProperty(ref _isShowProductCategoryList, value);
            }
        }

        public int ProductCategoryListCount
        {
            get => _productCategoryListCount;
            set => SetProperty(ref _productCategoryListCount, value);
        }

        /// <summary>
        /// LoadData always assigns a collection here, an empty one when the response has no
        /// customer-code rows, so CustomerCodeListCount is then 0.
        /// </summary>
        public ObservableCollection<CustomerCodeSalesVolumeItemViewModel> CustomerCodeItemViewModels
        {
            get => _customerCodeItemViewModels;
            set
            {
                SetProperty(ref _customerCodeItemViewModels, value);
                CustomerCodeListCount = CustomerCodeItemViewModels.Count;
            }
        }

        public bool IsExpandCustomerCodeList
        {
            get => _isShowCustomerCodeList;
            set
            {
                SetProperty(ref _isShowCustomerCodeList, value);
            }
        }

        public int CustomerCodeListCount
        {
            get => _customerCodeListCount;
            set => SetProperty(ref _customerCodeListCount, value);
        }

        public ChartData ChartData
        {
            get => _chartData;
            set => SetProperty(ref _chartData, value);
        }

        private ICommand _refreshCommand;

        /// <summary>
        /// Each command is created on first read and the same instance is returned afterwards.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                _refreshCommand = _refreshCommand ?? new MvxLockedButtonCommand(OnRefreshCommand);

                return _refreshCommand;
            }
        }

        private ICommand _filterCommand;

        public ICommand FilterCommand
        {
            get
            {
                _filterCommand = _filterCommand ?? new MvxLockedButtonCommand(OnFilterCommand);

                return _filterCommand;
            }
        }

        private ICommand _toggleProductCodeCommand;

        public ICommand ToggleProductCodeCommand
        {
            get
            {
                _toggleProductCodeCommand = _toggleProductCodeCommand ?? new MvxLockedButtonCommand(this.OnToggleProductCode);

                return _toggleProductCodeCommand;
            }
        }

        private ICommand _toggleProductCategoryCommand;

        public ICommand ToggleProductCategoryCommand
        {
            get
            {
                _toggleProductCategoryCommand = _toggleProductCategoryCommand ?? new MvxLockedButtonCommand(OnToggleProductCategory);

                return _toggleProductCategoryCommand;
            }
        }

        private ICommand _toggleCustomerCodeCommand;

        public ICommand ToggleCustomerCodeCommand
        {
            get
            {
                _toggleCustomerCodeCommand = _toggleCustomerCodeCommand ?? new MvxLockedButtonCommand(OnToggleCustomerCode);

                return _toggleCustomerCodeCommand;
            }
        }

        /// <summary>
        /// All three lists start expanded.
        /// </summary>
        protected SalesVolumeBaseViewModel(
            ISalesVolumesService salesVolumesService)
        {
            _salesVolumesService = salesVolumesService;

            IsExpandProductCodeList = true;
            IsExpandProductCategoryList = true;
            IsExpandCustomerCodeList = true;
        }

        /// <summary>
        /// Sets up the shared master header for this screen: the title from the "QuantityStatistic"
        /// key, a back icon on the left, and the unread-answer, cart, add-visit and add-customer
        /// icons hidden.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();

            MasterViewModel.Instance.UpdateTitle("QuantityStatistic", true);
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.LeftIconType = MenuIcon.Back;
            MasterViewModel.Instance.IsCartIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        /// <summary>
        /// async void, so callers cannot await it. Any exception from cloning or loading is only
        /// written to debug output, and the indicator is hidden in finally whether or not loading
        /// succeeded.
        /// </summary>
        public override async void Prepare(SalesVolumeFilter salesVolumesFilter)
        {
            ChildMasterViewModel.ShowIndicator();
            try
            {
                _salesVolumesFilter = salesVolumesFilter.Clone();
                await LoadData(_salesVolumesFilter);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                ChildMasterViewModel.HideIndicator();
            }
        }

        /// <summary>
        /// Builds every displayed value from one service call. Quantities in the response are
        /// multiplied by ConstVariables.KgToTonRate before display, both for the total and for each
        /// chart value.
        /// </summary>
        protected virtual async Task LoadData(SalesVolumeFilter salesVolumesFilter)
        {
            // The filter count is read from the filter as passed in, before the request copy below
            // changes CustomerInfoId.
            FilterAmount = salesVolumesFilter.GetFilterAmount();

            // The request uses its own clone, so clearing CustomerInfoId when a customer code is
            // chosen changes only what is sent. The stored filter keeps both ids.
            var filter = salesVolumesFilter.Clone();
            if (filter.CustomerCodeId != Guid.Empty)
            {
                filter.CustomerInfoId = Guid.Empty;
            }
            var response = await _salesVolumesService.GetSalesVolumesByFilter(filter);

            // With a year set, the header is the localized Year word followed by the year.
            // Otherwise it is the FromToDate format filled with the begin and end dates as
            // dd/MM/yyyy. Both are upper-cased.
            if (filter.Year != null)
            {
                Time = $"{Strings[nameof(EvbeNex.Core.Resources.App.Strings.Year)]} {filter.Year}".ToUpper();
            }
            else
            {
                Time = string.Format(Strings[nameof(EvbeNex.Core.Resources.App.Strings.FromToDate)],
                    filter.BeginPeriod.ToString("dd/MM/yyyy"), filter.EndPeriod.ToString("dd/MM/yyyy")).ToUpper();
            }

            // The display value of the DisplayType enum is itself used as the key for the
            // localized string.
            DisplayType = Strings[EnumHelper.GetDisplayValue(filter.DisplayType)].ToUpper();

            double tonQuantity = response.SalesVolumesTotal.Quantity * ConstVariables.KgToTonRate;
            // The SalesVolumesQuantity format receives the ton amount with comma formatting and a
            // plural postfix that GetPostFixForPluralIfNeeded picks from the "PostfixForPlural"
            // string.
            TotalSalesVolumesQuantity = string.Format(
                Strings[nameof(EvbeNex.Core.Resources.App.Strings.SalesVolumesQuantity)],
                    tonQuantity.ConvertDoubleToStringWithCommaFormat(),
                    tonQuantity.GetPostFixForPluralIfNeeded(Strings["PostfixForPlural"]));

            UpdatedTime = StringHelper.CreateUpdatedTimeText(response.SalesVolumesTotal.UpdatedTime);

            // The product-code and product-category lists are built directly from the response
            // collections. Only the customer-code list is checked for null or empty below.
            ProductCodeItemViewModels = new ObservableCollection<ProductCodeSalesVolumeItemViewModel>(response.ProductCodeSalesVolumes
                .Select(m => new ProductCodeSalesVolumeItemViewModel(m)));

            ProductCategoryItemViewModels = new ObservableCollection<ProductCategorySalesVolumeItemViewModel>(response.ProductCategorySalesVolumes
                .Select(m => new ProductCategorySalesVolumeItemViewModel(m)));

            if(response.CustomerCodeSalesVolumes != null && response.CustomerCodeSalesVolumes.Any())
            {
                // Each customer-code item also receives the request filter, the one with
                // CustomerInfoId cleared when a customer code is set.
                CustomerCodeItemViewModels = new ObservableCollection<CustomerCodeSalesVolumeItemViewModel>(response.CustomerCodeSalesVolumes
                .Select(m => new CustomerCodeSalesVolumeItemViewModel(m, filter)));
            }
            else
            {
                CustomerCodeItemViewModels = new ObservableCollection<CustomerCodeSalesVolumeItemViewModel>();
            }

            // PeriodQuantity must hold at least one value, because Max() on an empty sequence
            // throws. The largest period in tons, together with the baseline count, sets the
            // chart's upper bound. The labels and values use the display type and begin period of
            // the filter as passed in.
            ChartData = new ChartData()
            {
                MaxBoundValue = ChartHelper.GetMaxBoundValue(response.PeriodQuantity.Max() * ConstVariables.KgToTonRate, NUMBER_OF_CHART_BASELINES),
                UnitTitle = SalesVolumeQuantityUnitInOneTon,
                NumberOfBaseLines = NUMBER_OF_CHART_BASELINES,
                XAxisLabels = GetXAxisLabels(salesVolumesFilter.DisplayType),
                Values = GetPeriodValuesDictionary(
                    salesVolumesFilter.BeginPeriod,
                    salesVolumesFilter.DisplayType,
                    response.PeriodQuantity.ToArray())
            };
        }

        /// <summary>
        /// Returns the full axis: twelve localized month names for ByMonth, four quarter names for
        /// ByQuarter. The chart values index into this same list.
        /// </summary>
        private List<string> GetXAxisLabels(SalesVolumesDisplayType type)
        {
            switch (type)
            {
                case SalesVolumesDisplayType.ByMonth:
                    return new List<string>
                    {
                        Strings[nameof(Core.Resources.App.Strings.Jan)],
                        Strings[nameof(Core.Resources.App.Strings.Feb)],
                        Strings[nameof(Core.Resources.App.Strings.Mar)],
                        Strings[nameof(Core.Resources.App.Strings.Apr)],
                        Strings[nameof(Core.Resources.App.Strings.May)],
                        Strings[nameof(Core.Resources.App.Strings.Jun)],
                        Strings[nameof(Core.Resources.App.Strings.Jul)],
                        Strings[nameof(Core.Resources.App.Strings.Aug)],
                        Strings[nameof(Core.Resources.App.Strings.Sep)],
                        Strings[nameof(Core.Resources.App.Strings.Oct)],
                        Strings[nameof(Core.Resources.App.Strings.Nov)],
                        Strings[nameof(Core.Resources.App.Strings.Dec)]
                    };
                case SalesVolumesDisplayType.ByQuarter:
                    return new List<string>
                    {
                        Strings[nameof(Core.Resources.App.Strings.Quarter1)],
                        Strings[nameof(Core.Resources.App.Strings.Quarter2)],
                        Strings[nameof(Core.Resources.App.Strings.Quarter3)],
                        Strings[nameof(Core.Resources.App.Strings.Quarter4)]
                    };

                // Other display types get no labels, so GetPeriodValuesDictionary can only build
                // an empty dictionary for them.
                default: return new List<string>();
            }
        }

        /// <summary>
        /// Pairs each period quantity with an axis label, starting at the label for the begin
        /// period. For example, ByMonth with a begin date in March gives firstLabelIndex 2, so
        /// quantities [a, b, c] map to Mar, Apr and May. The offset plus the number of quantities
        /// must not exceed the label count, or the label lookup throws.
        /// </summary>
        private Dictionary<string, double> GetPeriodValuesDictionary(DateTime begin, SalesVolumesDisplayType type, double[] periodQuantity)
        {
            var firstLabelIndex = 0;

            switch (type)
            {
                // Months are 1-based in DateTime, so subtracting 1 gives the index into the twelve
                // month labels.
                case SalesVolumesDisplayType.ByMonth: firstLabelIndex = begin.Month - 1;
                    break;

                // The quarter number from DateTimeHelper minus one is used as the offset into the
                // four quarter labels.
                case SalesVolumesDisplayType.ByQuarter: firstLabelIndex = DateTimeHelper.GetCurrentQuarter(begin) - 1;
                    break;
            }

            var dict = new Dictionary<string, double>();
            var periodLabel = GetXAxisLabels(type);
            for (int i = 0; i < periodQuantity.Count(); i++)
            {
                // Labels are dictionary keys, so Add would throw if the same label came up twice.
                dict.Add(periodLabel[i + firstLabelIndex], periodQuantity[i] * ConstVariables.KgToTonRate);
            }

            return dict;
        }

        /// <summary>
        /// Reloads on a background task with the stored filter. IsRefreshing is cleared in finally,
        /// so the refreshing state ends even when loading fails. Errors only go to debug output.
        /// </summary>
        private void OnRefreshCommand()
        {
            Task.Run(async () =>
            {
                IsRefreshing = true;
                try
                {
                    await LoadData(_salesVolumesFilter);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                }
                finally
                {
                    IsRefreshing = false;
                }
            });
        }

        /// <summary>
        /// Opens the filter screen for the user's role, passing the current filter. Only Customer
        /// and Sales users get a screen; any other role returns without navigating.
        /// </summary>
        private async void OnFilterCommand()
        {
            SalesVolumeFilter filter = null;
            switch (DataModel.CurrentUser.Role)
            {
                case UserRole.Customer:
                    filter = await this.NavigationService.Navigate<SalesVolumeFilterForCustomerViewModel, SalesVolumeFilter, SalesVolumeFilter>(_salesVolumesFilter);
                    break;
                case UserRole.Sales:
                    filter = await this.NavigationService.Navigate<SalesVolumeFilterForSalesViewModel, SalesVolumeFilter, SalesVolumeFilter>(_salesVolumesFilter);
                    break;
                default:
                    {
                        return;
                    }
            }
            // A null result leaves the stored filter and the shown data as they are, with no
            // reload.
            if (filter == null)
            { return; }
            // The returned filter becomes the stored one before loading, so a later refresh uses
            // it too.
            _salesVolumesFilter = filter;
            ChildMasterViewModel.ShowIndicator();
            try
            {
                await LoadData(_salesVolumesFilter);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
            finally
            {
                ChildMasterViewModel.HideIndicator();
            }
        }

        /// <summary>
        /// Each toggle only inverts its list's expand flag. The count properties and the
        /// collections stay unchanged.
        /// </summary>
        private void OnToggleProductCode()
        {
            IsExpandProductCodeList = !IsExpandProductCodeList;
        }

        private void OnToggleProductCategory()
        {
            IsExpandProductCategoryList = !IsExpandProductCategoryList;
        }

        private void OnToggleCustomerCode()
        {
            IsExpandCustomerCodeList = !IsExpandCustomerCodeList;
        }

        /// <summary>
        /// Left empty; this class registers no events of its own to undo.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }

    }
}
