/*
 * Edits a sales staff order filter. Prepare stores the filter, relays its PropertyChanged as a
 * change of Filter, and builds two rows, customer type then status. The date commands open a
 * picker limited to the last MaxAvailableDays days, and the type and status commands open popups;
 * each handler writes into Filter and refreshes its row by index. The status also decides whether
 * the not-meet-quantity toggle is shown, both in Prepare and after each status change. Apply
 * counts the active criteria into FilterAmount before returning the filter, while Reset clears the
 * filter and returns it.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using System;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.Orders
{
    public class SalesStaffOrderFilterViewModel : ChildDetailViewModel<SalesStaffOrdersFilter, SalesStaffOrdersFilter>
    {
        /// <summary>
        /// Number of days before today that both date pickers allow; with 90, the window runs from
        /// today minus 90 days through today, 91 days counting both ends.
        /// </summary>
        private const int MaxAvailableDays = 90;

        private SalesStaffOrdersFilter _filter;
        private bool _beginCalendarEnabled;
        private bool _endCalendarEnabled;
        /// <summary>
        /// Index 0 is customer type and index 1 is status; the handlers update rows by these
        /// positions.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<FilterOrderItemViewModel> _filterItemViewModel;
        /// <summary>
        /// Drives the toggle's visibility; only SetOnlyNotMeetQuantityOrders sets it, from the
        /// current status.
        /// </summary>
        private bool _isOnlyNotMeetQuantityOrdersShown;

        #region Inline Commands

        private ICommand _beginCalendarCommand;
        private ICommand _endCalendarCommand;
        private ICommand _chooseCustomerTypeCommand;
        private ICommand _chooseStatusCommand;
        private ICommand _onlyNotMeetQuantityOrdersCommand;
        private ICommand _applyFilterCommand;
        private ICommand _resetFilterCommand;

        #endregion Inline Commands

        #region Filter Properties

        public string FilterReset => Strings["FilterReset"];

        #endregion Filter Properties

        #region Public Properties

        public string FilterTitle => Strings["FilterOrder"].ToUpper();
        public string BeginDateTitle => Strings["FromDate"];
        public string EndDateTitle => Strings["ToDate"];

        public SalesStaffOrdersFilter Filter
        {
            get => _filter;
            set => SetProperty(ref _filter, value);
        }

        public bool BeginCalendarEnabled
        {
            get => _beginCalendarEnabled;
            set => SetProperty(ref _beginCalendarEnabled, value);
        }

        public bool EndCalendarEnabled
        {
            get => _endCalendarEnabled;
            set => SetProperty(ref _endCalendarEnabled, value);
        }

        public System.Collections.ObjectModel.ObservableCollection<FilterOrderItemViewModel> FilterItemViewModels
        {
            get => _filterItemViewModel;
            set => SetProperty(ref _filterItemViewModel, value);
        }

        public bool IsOnlyNotMeetQuantityOrdersShown
        {
            get => _isOnlyNotMeetQuantityOrdersShown;
            set => SetProperty(ref _isOnlyNotMeetQuantityOrdersShown, value);
        }

        #endregion Public Properties

        #region Command Properties

        public ICommand BeginCalendarCommand =>
            _beginCalendarCommand ?? (_beginCalendarCommand = new MvxLockedButtonCommand(OnBeginCalendarCommand));

        public ICommand EndCalendarCommand =>
            _endCalendarCommand ?? (_endCalendarCommand = new MvxLockedButtonCommand(OnEndCalendarCommand));

        public ICommand ChooseCustomerTypeCommand => _chooseCustomerTypeCommand ??
                                                     (_chooseCustomerTypeCommand =
                                                         new MvxLockedButtonCommand(OnChooseCustomerTypeCommand));

        public ICommand ChooseStatusCommand =>
            _chooseStatusCommand ?? (_chooseStatusCommand = new MvxLockedButtonCommand(OnChooseStatusCommand));

        public ICommand OnlyNotMeetQuantityOrdersCommand =>
            _onlyNotMeetQuantityOrdersCommand ?? (_onlyNotMeetQuantityOrdersCommand =
                new MvxLockedButtonCommand(OnOnlyNotMeetQuantityOrdersToggled));

        public ICommand ApplyFilterCommand =>
            _applyFilterCommand ?? (_applyFilterCommand = new MvxLockedButtonCommand(OnApplyFilterCommand));

        public ICommand ResetFilterCommand =>
            _resetFilterCommand ?? (_resetFilterCommand = new MvxLockedButtonCommand(OnResetFilterCommand));

        #endregion Command Properties

        #region Lifecycle

        public override void Prepare(SalesStaffOrdersFilter filter)
        {
            Filter = filter;
            // Raising Filter whenever one of the filter's own properties changes lets bindings on
            // Filter refresh after the handlers set FromDate, ToDate or other filter values.
            Filter.PropertyChanged += (s, e) => { RaisePropertyChanged(() => Filter); };

            FilterItemViewModels = new System.Collections.ObjectModel.ObservableCollection<FilterOrderItemViewModel>
            {
                new FilterOrderItemViewModel(OnChooseCustomerTypeCommand)
                {
                    FilterTitle = Strings["CustomerType"],
                    FilterValue = OrderHelper.GetManagedCustomerCodeTypeText(Filter.CustomerType),
                },
                new FilterOrderItemViewModel(OnChooseStatusCommand)
                {
                    FilterTitle = Strings["FilterStatus"],
                    FilterValue = OrderHelper.GetOrderStatusText(Filter.OrderStatus),
                }
            };

            // Called here so the toggle's visibility matches the status the filter arrived with,
            // before any popup opens.
            SetOnlyNotMeetQuantityOrders(Filter.OrderStatus);
        }

        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle(Strings["Filter"].ToUpper(), false);
        }

        #endregion Lifecycle

        #region Event handlers

        private async void OnBeginCalendarCommand()
        {
            // Both bounds are taken from DateTime.Today when the command runs, and the picker
            // opens on the current FromDate.
            var result = await NavigationService
                .Navigate<PopupPickDateConstraintViewModel, DateTimeRange, DateTime>(
                    new DateTimeRange
                    {
                        From = DateTime.Today.AddDays(-MaxAvailableDays),
                        To = DateTime.Today,
                        SelectedDateTime = Filter.FromDate
                    });

            // A default DateTime result counts as cancel and keeps the old date; otherwise the
            // date is stored and the begin flag turns true, and nothing in this class sets it back
            // to false.
            if (result == default(DateTime)) return;
            Filter.FromDate = result;
            BeginCalendarEnabled = true;
        }

        private async void OnEndCalendarCommand()
        {
            var result = await NavigationService
                .Navigate<PopupPickDateConstraintViewModel, DateTimeRange, DateTime>(
                    new DateTimeRange
                    {
                        From = DateTime.Today.AddDays(-MaxAvailableDays),
                        To = DateTime.Today,
                        SelectedDateTime = Filter.ToDate
                    });

            // Same cancel rule as for the begin date; the end flag likewise only ever turns true
            // here.
            if (result == default(DateTime)) return;
            Filter.ToDate = result;
            EndCalendarEnabled = true;
        }

        private async void OnChooseCustomerTypeCommand()
        {
            var result = await NavigationService.Navigate<PopupManagedCustomerCodeTypeViewModel,
                ManagedCustomerCodeType,
                ManagedCustomerCodeType>(Filter.CustomerType);

            // Returning early on an unchanged type skips both the write to Filter and the label
            // refresh.
            if (result == Filter.CustomerType) return;

            Filter.CustomerType = result;
            FilterItemViewModels[0].FilterValue =
                OrderHelper.GetManagedCustomerCodeTypeText(result);
        }

        private async void OnChooseStatusCommand()
        {
            var result = await NavigationService
                .Navigate<PopupOrderStatusViewModel, OrderStatus, OrderStatus>(Filter.OrderStatus);
            // A changed status updates Filter, then the status row, then the toggle's visibility.
            if (result == Filter.OrderStatus) return;

            Filter.OrderStatus = result;
            FilterItemViewModels[1].FilterValue = OrderHelper.GetOrderStatusText(result);
            SetOnlyNotMeetQuantityOrders(result);
        }

        /// <summary>
        /// Partial, Confirmed and Completed show the toggle, and every other status hides it.
        /// Hiding the toggle does not change Filter.OnlyNotMeetQuantityOrders, so an earlier value
        /// stays in the filter and in the count.
        /// </summary>
        private void SetOnlyNotMeetQuantityOrders(OrderStatus status)
        {
            switch (status)
            {
                case OrderStatus.Partial:
                case OrderStatus.Confirmed:
                case OrderStatus.Completed:
                    IsOnlyNotMeetQuantityOrdersShown = true;
                    break;
                default:
                    IsOnlyNotMeetQuantityOrdersShown = false;
                    break;
            }
        }

        private void OnOnlyNotMeetQuantityOrdersToggled()
        {
            // Each press flips the stored flag, starting from whatever value the filter arrived
            // with.
            Filter.OnlyNotMeetQuantityOrders = !Filter.OnlyNotMeetQuantityOrders;
        }

        private void OnResetFilterCommand()
        {
            // This path does not call GetFilterAmount, so the returned FilterAmount is whatever
            // Reset leaves in it.
            Filter.Reset();
            SetResult(Filter);
            Close();
        }

        private void OnApplyFilterCommand()
        {
            // The count is stored before SetResult, so the caller receives it with the filter.
            Filter.FilterAmount = GetFilterAmount(Filter);
            SetResult(Filter);
            Close();
        }

        /// <summary>
        /// Counts the criteria that differ from a new SalesStaffOrdersFilter, and Convert.ToInt32
        /// turns each bool into 1 or 0. The date range counts once, and only when both dates are
        /// set, so a FromDate alone adds 0. CustomerCode is compared even though no command here
        /// edits it. The last term reads _filter, which backs Filter, the only argument ever
        /// passed. Example: both dates set, status changed, toggle on, with type and code at their
        /// defaults, gives 1+0+0+1+1 = 3.
        /// </summary>
        private int GetFilterAmount(SalesStaffOrdersFilter filter)
        {
            var emptyFilter = new SalesStaffOrdersFilter();
            var dateRange = filter.FromDate != default(DateTime) && filter.ToDate != default(DateTime);
            var customerIDs = filter.CustomerCode != emptyFilter.CustomerCode;
            var customerType = filter.CustomerType != emptyFilter.CustomerType;
            var orderStatus = filter.OrderStatus != emptyFilter.OrderStatus;

            return Convert.ToInt32(dateRange) + 
                Convert.ToInt32(customerIDs) +
                Convert.ToInt32(customerType) +
                Convert.ToInt32(orderStatus) + 
                Convert.ToInt32(_filter.OnlyNotMeetQuantityOrders);
        }

        #endregion Event handlers

        protected override void UnRegisterEvent()
        {
        }
    }
}
