/*
 * Runs the "my customers" screen: it shows the customers held in the shared DataModel.MyCustomers
 * collection, counts current and potential customers, and shows the current year's total sales
 * volume. The list is rebuilt from that collection every time it raises CollectionChanged; filter,
 * refresh and paging only ask IMyCustomerService to load data and never set the rows directly. The
 * handler is attached in OnActive and detached in OnDeactive, so the screen reacts to collection
 * changes only while it is active. The Filter property tracks how many filters are active and
 * updates the title, and the sales-volume command opens the sales volume screen for the current
 * year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using EvbeNex.Core.Services;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using EvbeNex.Shared.Helpers;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;
using EvbeNex.Core.ViewModels.SalesVolumes;

namespace EvbeNex.Core.ViewModels.MyCustomer
{
    public class MyCustomerListViewModel : DetailViewModel
    {
        #region Fields
        private ICommand _scrollToBottomCommand;
        private ICommand _filterCommand;
        private ICommand _refreshCommand;
        private ICommand _gotoSalesVolumeCommand;
        private readonly IMyCustomerService _myCustomerService;
        private readonly ISalesVolumesService _salesVolumesService;
        /// <summary>
        /// Backing field for Filter; assign through the property so that FilterAmount and the title
        /// stay in step.
        /// </summary>
        private MyCustomerFilterResponse _filterRespones;
        private string _myCustomerFilterTitle;
        private int _filterAmount;
        private string _potentialCusCount;
        private string _currentCusCount;
        private bool _isMyCustomerListShown;
        private List<MyCustomerItemViewModel> _myCustomerItemViewModel;
        private bool _isRefreshing;
        private string _totalSalesVolumesQuantity;
        /// <summary>
        /// Backs UpdatedTime; the text is built by StringHelper.CreateUpdatedTimeText from the
        /// sales-volume response.
        /// </summary>
        public string _updatedTime;
        #endregion

        #region Properties
        public ICommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand));
        public ICommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxLockedButtonCommand(OnFilterCommand));
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommand));
        public ICommand GotoSalesVolumeCommand => _gotoSalesVolumeCommand ?? (_gotoSalesVolumeCommand = new MvxCommand(OnGotoSalesVolumeCommand));

        /// <summary>
        /// The setter counts each of the two types that is not All as one active filter, so the
        /// count is 0, 1 or 2; for example, a specific code type with info type All gives 1, and
        /// the title switches from the "FilterCustomer" text to "Filtering". A null value counts as
        /// 0.
        /// </summary>
        MyCustomerFilterResponse Filter
        {
            get => _filterRespones;
            set
            {
                _filterRespones = value;

                var filterAmount = 0;
                if (value != null)
                {
                    if (value.CustomerCodeType != CustomerCodeType.All)
                        filterAmount++;

                    if (value.CustomerInfoType != CustomerInfoType.All)
                        filterAmount++;
                }

                FilterAmount = filterAmount;

                var key = FilterAmount == 0 ? "FilterCustomer" : "Filtering";

                // The title is read from Strings when Filter is set, so it keeps the language that
                // was active at that moment.
                MyCustomerFilterTitle = Strings[key].ToUpper();
            }
        }

        public string MyCustomerFilterTitle
        {
            get => _myCustomerFilterTitle;
            set => SetProperty(ref _myCustomerFilterTitle, value);
        }

        public int FilterAmount
        {
            get => _filterAmount;
            set => SetProperty(ref _filterAmount, value);
        }

        public string PotentialCusCount
        {
            get => _potentialCusCount;
            set => SetProperty(ref _potentialCusCount, value);
        }
        public string CurrentCusCount
        {
            get => _currentCusCount;
            set => SetProperty(ref _currentCusCount, value);
        }

        public bool IsMyCustomerListShown
        {
            get => _isMyCustomerListShown;
            set => SetProperty(ref _isMyCustomerListShown, value);
        }

        /// <summary>
        /// The setter derives everything shown from the list: the list is visible only when it is
        /// non-null and non-empty, rows with a non-empty CustomerCode count as current, and rows
        /// without one count as potential. For example, 3 coded and 12 uncoded rows give "03" and
        /// "12"; a null list gives "0" for both.
        /// </summary>
        public List<MyCustomerItemViewModel> MyCustomerItemViewModels
        {
            get => _myCustomerItemViewModel;
            set
            {

                SetProperty(ref _myCustomerItemViewModel, value);
                IsMyCustomerListShown = value != null && value.Any();
                var currentCus = value?.Where(x => !string.IsNullOrEmpty(x.CustomerCode));
                var potentialCus = value?.Where(x => string.IsNullOrEmpty(x.CustomerCode));
                CurrentCusCount = ToTwoDigit(currentCus?.Count());
                PotentialCusCount = ToTwoDigit(potentialCus?.Count());
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public string TotalSalesVolumesQuantity
        {
            get => _totalSalesVolumesQuantity;
            set => SetProperty(ref _totalSalesVolumesQuantity, value);
        }

        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }
        #endregion
        #region Constructors

        public MyCustomerListViewModel(IMyCustomerService myCustomerService, ISalesVolumesService salesVolumesService)
        {
            _myCustomerService = myCustomerService;
            _salesVolumesService = salesVolumesService;

            // Starts with both types set to All, which sets FilterAmount to 0 and the title to the
            // "FilterCustomer" text before the screen is first shown.
            Filter = new MyCustomerFilterResponse()
            {
                CustomerCodeType = CustomerCodeType.All,
                CustomerInfoType = CustomerInfoType.All
            };
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// async void, so the caller does not wait for the initial load to finish.
        /// </summary>
        public override async void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.Title = Strings["MyCustomer"].ToUpper();
            MasterViewModel.Instance.IsAddCustomerIconShown = true;
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;

            // Creates the shared collection on first use so that the event wiring below always has
            // an instance to attach to.
            if (DataModel.MyCustomers == null)
            {
                DataModel.MyCustomers = new ObservableCollection<CustomerInfoDto>();
            }
            // Detaching before attaching keeps a single handler when OnActive runs again without
            // OnDeactive in between; otherwise every change would rebuild the list more than once.
            DataModel.MyCustomers.CollectionChanged -= CustomerInfos_CollectionChanged;
            DataModel.MyCustomers.CollectionChanged += CustomerInfos_CollectionChanged;

            // With an empty collection the data is fetched, together with the sales-volume total;
            // otherwise the rows are rebuilt straight away from cached data and the sales-volume
            // total is not reloaded.
            if (!DataModel.MyCustomers.Any())
            {
                await GetInitialData();
            }
            else
            {
                // Called directly with null event args; the handler ignores both arguments and
                // always rebuilds from DataModel.MyCustomers.
                CustomerInfos_CollectionChanged(DataModel.MyCustomers, null);
            }
        }

        private void CustomerInfos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rebuilds every row from the whole collection on each change, whatever kind of change
            // took place, and assigns a new list so the derived counts and visibility are
            // recomputed. The customer type label is looked up in Strings through the enum's
            // display value.
            MyCustomerItemViewModels = DataModel
                                    .MyCustomers
                                    .Select(customerInfo => new MyCustomerItemViewModel(
                                        customerInfo.Id,
                                        customerInfo.PotentialCode,
                                        customerInfo.CustomerCode,
                                        customerInfo.Name,
                                        customerInfo.Address,
                                        Strings[Shared.Helpers.EnumHelper.GetDisplayValue(customerInfo.CustomerType)],
                                        customerInfo.SalesVolumesQuantity))
                                    .ToList();
        }

        public override void OnDeactive()
        {
            // Reads the shared collection into a local and checks it for null before detaching the
            // handler.
            var myCustomers = DataModel.MyCustomers;
            if (myCustomers != null)
            {
                myCustomers.CollectionChanged -= CustomerInfos_CollectionChanged;
            }
            base.OnDeactive();
        }

        #endregion
        #region Private Methods

        private async void OnFilterCommand()
        {
            // Opens the filter screen with the current filter and waits for its result; a null
            // result is treated as cancelled and leaves the filter and data unchanged.
            var filterResponse = await NavigationService.Navigate<MyCustomerFilterViewModel, MyCustomerFilterResponse, MyCustomerFilterResponse>(Filter);
            
            if (filterResponse == null)
                return;

            // The new filter is stored before the reload, so the first page is requested with it
            // and the title and count update at once.
            Filter = filterResponse;

            MasterViewModel.Instance.ShowIndicator();
            // Reloads the first page only; the sales-volume total is left as it was.
            await _myCustomerService.GetMyCustomerListFirst(Filter);
            MasterViewModel.Instance.HideIndicator();
        }

        /// <summary>
        /// The loading indicator covers both the customer list and the sales-volume total, and is
        /// hidden only after both have finished.
        /// </summary>
        private async Task GetInitialData()
        {
            MasterViewModel.Instance.ShowIndicator();
            await _myCustomerService.GetMyCustomerListFirst(Filter);

            await GetSalesVolumeTotal();
            MasterViewModel.Instance.HideIndicator();
        }

        private async Task GetSalesVolumeTotal()
        {
            var salesVolumeResponse = await _salesVolumesService.GetSalesVolumeTotalOfCurrentYear();
           
            // A missing response or quantity counts as 0, and the quantity is multiplied by
            // ConstVariables.KgToTonRate before formatting; the plural suffix is chosen from the
            // converted value.
            var totalSalesVolumesQuantity = (salesVolumeResponse?.Quantity ?? 0) * ConstVariables.KgToTonRate;
            TotalSalesVolumesQuantity = string.Format(
                Strings["SalesVolumesQuantity"],
                NumberHelper.ConvertDoubleToStringWithCommaFormat(totalSalesVolumesQuantity),
                NumberHelper.GetPostFixForPluralIfNeeded(totalSalesVolumesQuantity, Strings["PostfixForPlural"]));

            UpdatedTime = StringHelper.CreateUpdatedTimeText(salesVolumeResponse?.UpdatedTime);
        }

        /// <summary>
        /// Pull-to-refresh: reloads the first page with the current filter plus the sales-volume
        /// total, with IsRefreshing set for the whole run.
        /// </summary>
        private async void OnRefreshCommand()
        {
            IsRefreshing = true;
            await _myCustomerService.GetMyCustomerListFirst(Filter);

            await GetSalesVolumeTotal();
            IsRefreshing = false;
        }

        /// <summary>
        /// Holds one slot, so scroll-to-bottom requests run one after another and two requests for
        /// the next page never run at the same time.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private async void OnScrollToBottomCommand()
        {
            await _lock.WaitAsync();
            try
            {
                IsRefreshing = true;
                // Loads the page after the ones already loaded, using the current filter.
                await _myCustomerService.GetMyCustomerListNext(Filter);
                IsRefreshing = false;
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Pads only 1 to 9 with a leading zero: 7 gives "07", 0 gives "0", 15 gives "15", and null
        /// gives "0".
        /// </summary>
        private string ToTwoDigit(int? n)
        {
            if (n == null)
            {
                return "0";
            }
            if (n > 0 && n < 10)
            {
                return string.Format("0{0}", n);
            }
            return n.ToString();
        }

        private async void OnGotoSalesVolumeCommand()
        {
            // The filter covers the whole current calendar year, 1 January to 31 December, shown
            // by month; Year comes from DateTime.Today and the period bounds from DateTime.Now.
            var filter = new SalesVolumeFilter
            {
                Year = DateTime.Today.Year,
                DisplayType = Shared.Enums.SalesVolumes.SalesVolumesDisplayType.ByMonth,
                BeginPeriod = new DateTime(DateTime.Now.Year, 1, 1),
                EndPeriod = new DateTime(DateTime.Now.Year, 12, 31)
            };
            await NavigationService.Navigate<SalesVolumeForSalesViewModel, SalesVolumeFilter>(filter);
        }
        #endregion
    }
}
