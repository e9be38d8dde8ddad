/*
 * Backs a filter screen for received visit reports. Prepare receives the current
 * VisitFilterResponse, and InitData copies each criterion into a private key/value pair plus a
 * bound display string: customer, visit type, report status, salesperson and start date. Any
 * criterion that is missing falls back to a localized "All" entry with a null key. Each choose
 * command opens a popup seeded with the current pair and keeps the pair the popup returns. Apply
 * copies the pairs into a filter object, sets it as the navigation result and closes; Reset clears
 * that object and returns it instead. Prepare must run before any command, because the handlers
 * use objects that InitData creates.
 */
using I18NPortable;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Visits
{
    /// <summary>
    /// Receives a VisitFilterResponse and, on apply or reset, returns one as the result of the
    /// navigation that opened it.
    /// </summary>
    public class MyReceivedReportFilterViewModel : ChildDetailViewModel<VisitFilterResponse, VisitFilterResponse>
    {
        /// <summary>
        /// Each of these four pairs holds the chosen criterion. A null Key means "All", and Value
        /// is the text shown for it.
        /// </summary>
        private KeyValueCommonResponse _keyValueCustomerResponse;
        private KeyValueCommonResponse _keyValueTypeOfVisitResponse;
        private KeyValueCommonResponse _keyValueReportStatusResponse;
        private KeyValueCommonResponse _keyValueSalemanResponse;
        private VisitFilterResponse _visitFilterResponse;
        /// <summary>
        /// The initial value here is replaced on every path through Prepare, which sets StartDate
        /// either to the incoming date or to null.
        /// </summary>
        private DateTime? _startDate = DateTime.Now;
        /// <summary>
        /// The last date picked in the date popup, used to seed that popup. It starts at
        /// DateTime.MinValue and is not loaded from the incoming filter.
        /// </summary>
        private DateTime _selectedStartDate;
        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        private string _customer;
        private string _typeOfVisit;
        private string _saleMan;
        private string _reportStatus;
        private string _reportFilterTitle;
        private ICommand _selectStartDateCommand;
        private ICommand _chooseCustomerCommand;
        private ICommand _chooseTypeOfVisitCommand;
        private ICommand _chooseReportStatusCommand;
        private ICommand _chooseSalemanCommand;
        private ICommand _applyFilterCommand;
        private ICommand _resetFilterCommand;

        private string AllText => Strings["All"];
        public string FilterReset => Strings[nameof(FilterReset)];
        public string FilterTitle => Strings["Filter"].ToUpper();
        public List<KeyValueCommonItemViewModel> DropdownItemViewModels
        {
            get => _dropdownItemViewModel;
            set => SetProperty(ref _dropdownItemViewModel, value);
        }
        public DateTime? StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }
        public string CustomerNameDisplay
        {
            get => _customer;
            set => SetProperty(ref _customer, value);
        }
        public string TypeOfVisitDisplay
        {
            get => _typeOfVisit;
            set => SetProperty(ref _typeOfVisit, value);
        }
        public string SaleMan
        {
            get => _saleMan;
            set => SetProperty(ref _saleMan, value);
        }
        public string ReportStatus
        {
            get => _reportStatus;
            set => SetProperty(ref _reportStatus, value);
        }

        public string ReportFilterTitle
        {
            get => _reportFilterTitle;
            set => SetProperty(ref _reportFilterTitle, value);
        }


        public ICommand SelectStartDateCommand
        {
            get
            {
                // Each command is created on first access and then cached, so every binding sees
                // the same instance.
                _selectStartDateCommand = _selectStartDateCommand ?? new MvxLockedButtonCommand(OpenSelectStartDateHandler);
                return _selectStartDateCommand;
            }
        }

        public ICommand ChooseCustomerCommand
        {
            get
            {
                _chooseCustomerCommand = _chooseCustomerCommand ?? new MvxLockedButtonCommand(OnChooseCustomerCommand);
                return _chooseCustomerCommand;
            }
        }

        public ICommand ChooseTypeOfVisitCommand
        {
            get
            {
                _chooseTypeOfVisitCommand = _chooseTypeOfVisitCommand ?? new MvxLockedButtonCommand(OnChooseTypeOfVisitCommand);
                return _chooseTypeOfVisitCommand;
            }
        }
        public ICommand ChooseReportStatusCommand
        {
            get
            {
                _chooseReportStatusCommand = _chooseReportStatusCommand ?? new MvxLockedButtonCommand(OnChooseReportStatusCommand);
                return _chooseReportStatusCommand;
            }
        }
        public ICommand ChooseSalemanCommand
        {
            get
            {
                _chooseSalemanCommand = _chooseSalemanCommand ?? new MvxLockedButtonCommand(OnChooseSalemanCommand);
                return _chooseSalemanCommand;
            }
        }
        public ICommand ApplyFilterCommand
        {
            get
            {
                _applyFilterCommand = _applyFilterCommand ?? new MvxLockedButtonCommand(OnApplyFilterCommand);
                return _applyFilterCommand;
            }
        }
        public ICommand ResetFilterCommand
        {
            get
            {
                _resetFilterCommand = _resetFilterCommand ?? new MvxLockedButtonCommand(OnResetFilterCommand);
                return _resetFilterCommand;
            }
        }

        public MyReceivedReportFilterViewModel()
        {
        }

        /// <summary>
        /// Hides the parent's add-customer and add-visit icons while this screen is shown, then
        /// loads the incoming filter into the screen state.
        /// </summary>
        public override void Prepare(VisitFilterResponse parameter)
        {
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
            ReportFilterTitle = Strings["FilterReport"];
            InitData(parameter);
        }

        private void InitData(VisitFilterResponse parameter)
        {
            // The result object is created once, and the caller's parameter is never stored, so
            // Apply and Reset write into this instance rather than into the object passed in.
            if (_visitFilterResponse == null)
            {
                _visitFilterResponse = new VisitFilterResponse();
            }
            if (parameter != null)
            {

                // A customer whose key is null or empty counts as no selection and falls back to
                // "All".
                if (parameter.Customer != null && !String.IsNullOrEmpty(parameter.Customer.Key))
                {
                    // An existing pair is reused and its Key and Value are copied in, so the pair
                    // never aliases the caller's Customer object.
                    if (this._keyValueCustomerResponse == null)
                    {
                        this._keyValueCustomerResponse = new KeyValueCommonResponse();
                    }
                    this._keyValueCustomerResponse.Key = parameter.Customer.Key;
                    this._keyValueCustomerResponse.Value = parameter.Customer.Value;
                    CustomerNameDisplay = parameter.Customer.Value;
                }
                else
                {
                    SetDefaultCustomer();
                }
                if (parameter.TypeOfVisit != null && !String.IsNullOrEmpty(parameter.TypeOfVisit.Key))
                {
                    if (this._keyValueTypeOfVisitResponse == null)
                    {
                        this._keyValueTypeOfVisitResponse = new KeyValueCommonResponse();
                    }
                    this._keyValueTypeOfVisitResponse.Key = parameter.TypeOfVisit.Key;
                    this._keyValueTypeOfVisitResponse.Value = parameter.TypeOfVisit.Value;
                    TypeOfVisitDisplay = parameter.TypeOfVisit.Value;
                }
                else
                {
                    SetDefautVisitType();
                }
                // The enum name is stored as the Key so that ConvertKeyToStatus can map it back on
                // Apply. For example, Sent gives the key "Sent" and the display text "New".
                if (parameter.visitReportStatus != null)
                {
                    if (this._keyValueReportStatusResponse == null)
                    {
                        this._keyValueReportStatusResponse = new KeyValueCommonResponse();
                    }
                    this._keyValueReportStatusResponse.Key = parameter.visitReportStatus.ToString();

                    // An explicit All keeps the key "All", while the default path uses a null key.
                    // Both convert back to VisitReportStatus.All on Apply.
                    if (parameter.visitReportStatus == VisitReportStatus.All)
                    {
                        ReportStatus = Strings[nameof(VisitReportStatus.All)];
                    }
                    else if (parameter.visitReportStatus == VisitReportStatus.Approved)
                    {
                        ReportStatus = Strings["VisitReportApproved"];
                    }
                    else if (parameter.visitReportStatus == VisitReportStatus.Sent)
                    {
                        ReportStatus = Strings["New"];
                    }
                    else if (parameter.visitReportStatus == VisitReportStatus.Rejected)
                    {
                        ReportStatus = Strings["VisitReportRejected"];
                    }
                    else
                    {
                        ReportStatus = Strings["NotUpdatedYet"];
                    }
                    this._keyValueReportStatusResponse.Value = ReportStatus;
                }
                else
                {
                    SetDefautReportStatus();
                }
                if (parameter.MyEmployee != null && !String.IsNullOrEmpty(parameter.MyEmployee.Key))
                {
                    if (this._keyValueSalemanResponse == null)
                    {
                        this._keyValueSalemanResponse = new KeyValueCommonResponse();
                    }
                    this._keyValueSalemanResponse.Key = parameter.MyEmployee.Key;
                    this._keyValueSalemanResponse.Value = parameter.MyEmployee.Value;
                    SaleMan = parameter.MyEmployee.Value;
                }
                else
                {
                    SetDefautSaleman();
                }
                // DateTime.MinValue is treated the same as no date, so the field shows empty.
                if (parameter.StartDate != null && !parameter.StartDate.Equals(DateTime.MinValue))
                {
                    StartDate = parameter.StartDate;
                }
                else
                {
                    StartDate = null;
                }
            }
            else
            {
                // With no incoming filter, every criterion starts as "All" and no start date is
                // set.
                SetDefautVisitType();
                SetDefaultCustomer();
                SetDefautReportStatus();
                SetDefautSaleman();
                StartDate = null;
            }
        }

        /// <summary>
        /// No events are subscribed by this view model, so there is nothing to detach.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// A new pair is created rather than clearing the current one, so an object returned
        /// earlier by a popup is not changed. The chained assignment sets Value and the bound
        /// display text to the same localized "All".
        /// </summary>
        private void SetDefaultCustomer()
        {
            this._keyValueCustomerResponse = new KeyValueCommonResponse();
            this._keyValueCustomerResponse.Key = null;
            this.CustomerNameDisplay = this._keyValueCustomerResponse.Value = Strings["All"];
        }
        private void SetDefautVisitType()
        {
            this._keyValueTypeOfVisitResponse = new KeyValueCommonResponse();
            this._keyValueTypeOfVisitResponse.Key = null;
            this.TypeOfVisitDisplay = this._keyValueTypeOfVisitResponse.Value = Strings["All"];
        }
        private void SetDefautReportStatus()
        {
            this._keyValueReportStatusResponse = new KeyValueCommonResponse();
            this._keyValueReportStatusResponse.Key = null;
            this.ReportStatus = this._keyValueReportStatusResponse.Value = Strings["All"];
        }
        private void SetDefautSaleman()
        {
            this._keyValueSalemanResponse = new KeyValueCommonResponse();
            this._keyValueSalemanResponse.Key = null;
            this.SaleMan = this._keyValueSalemanResponse.Value = Strings["All"];
        }

        /// <summary>
        /// Because of the flag set below, InitData must have run first; otherwise the pair is null
        /// here.
        /// </summary>
        private async void OnChooseCustomerCommand()
        {
            // The flag is set on the pair that is handed to the popup. Only the customer and
            // report status handlers set it.
            _keyValueCustomerResponse.JumFromReceivedReport = true;
            var itemSelectedResponse = await NavigationService.Navigate<PopupSelectCustomerViewModel, KeyValueCommonResponse,
                KeyValueCommonResponse>(_keyValueCustomerResponse);
            // A null result leaves both the previous pair and the display text as they were.
            if (itemSelectedResponse == null)
            {
                return;
            }
            // The returned object replaces the pair, and its Key is what Apply later puts into the
            // filter.
            this._keyValueCustomerResponse = itemSelectedResponse;
            CustomerNameDisplay = _keyValueCustomerResponse?.Value;
        }

        private async void OnChooseTypeOfVisitCommand()
        {
            var itemSelectedResponse = await NavigationService.Navigate<PopupTypeOfVisitViewModel, KeyValueCommonResponse,
                KeyValueCommonResponse>(_keyValueTypeOfVisitResponse);
            if (itemSelectedResponse == null)
            {
                return;
            }
            this._keyValueTypeOfVisitResponse = itemSelectedResponse;
            TypeOfVisitDisplay = _keyValueTypeOfVisitResponse?.Value;
        }
        /// <summary>
        /// Works like the customer handler: it flags the current pair, and a non-null result
        /// replaces it. The new Key is converted back to the enum only when Apply runs.
        /// </summary>
        private async void OnChooseReportStatusCommand()
        {
            _keyValueReportStatusResponse.JumFromReceivedReport = true;
            var itemSelectedResponse = await NavigationService.Navigate<PopupReportStatusViewModel, KeyValueCommonResponse,
                KeyValueCommonResponse>(_keyValueReportStatusResponse);
            if (itemSelectedResponse == null)
            {
                return;
            }
            this._keyValueReportStatusResponse = itemSelectedResponse;
            ReportStatus = _keyValueReportStatusResponse?.Value;
        }
        /// <summary>
        /// Like the visit type handler, it passes the current pair without setting the flag and
        /// keeps the previous selection on a null result.
        /// </summary>
        private async void OnChooseSalemanCommand()
        {
            var itemSelectedResponse = await NavigationService.Navigate<PopupSelectSaleManViewModel, KeyValueCommonResponse,
                KeyValueCommonResponse>(_keyValueSalemanResponse);
            if (itemSelectedResponse == null)
            {
                return;
            }
            this._keyValueSalemanResponse = itemSelectedResponse;
            SaleMan = _keyValueSalemanResponse?.Value;
        }
        /// <summary>
        /// The pairs are copied into the filter by reference. StartDate may be null when no date
        /// was chosen. SetResult comes before Close so that the awaiting caller receives this
        /// filter.
        /// </summary>
        private void OnApplyFilterCommand()
        {
            _visitFilterResponse.Customer = _keyValueCustomerResponse;
            _visitFilterResponse.TypeOfVisit = _keyValueTypeOfVisitResponse;
            _visitFilterResponse.StartDate = StartDate;
            // A key that matches no enum name, including the null key of the "All" default,
            // becomes VisitReportStatus.All.
            _visitFilterResponse.visitReportStatus = ConvertKeyToStatus(_keyValueReportStatusResponse.Key);
            _visitFilterResponse.MyEmployee = _keyValueSalemanResponse;
            SetResult(_visitFilterResponse);
            Close();
        }
        /// <summary>
        /// Compares each enum member's name to the key with exact, case-sensitive string equality.
        /// For example, "Rejected" maps to Rejected, while null or "rejected" falls through to All.
        /// </summary>
        private VisitReportStatus ConvertKeyToStatus(string key)
        {
            foreach (VisitReportStatus item in Enum.GetValues(typeof(VisitReportStatus)))
            {
                if (item.ToString().Equals(key))
                {
                    return item;
                }
            }
            return VisitReportStatus.All;
        }
        /// <summary>
        /// Only the result object is cleared; the screen's own pairs and display strings are left
        /// as they are because the screen closes straight away. The status is set to All rather
        /// than null.
        /// </summary>
        private void OnResetFilterCommand()
        {
            _visitFilterResponse.Customer = null;
            _visitFilterResponse.TypeOfVisit = null;
            _visitFilterResponse.StartDate = null;
            _visitFilterResponse.visitReportStatus = VisitReportStatus.All;
            _visitFilterResponse.MyEmployee = null;
            SetResult(_visitFilterResponse);
            Close();
        }

        private async void OpenSelectStartDateHandler()
        {
            // The popup is seeded with the last picked date, not with StartDate, so on first use
            // it receives DateTime.MinValue.
            var item = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(_selectedStartDate);
            // A result of DateTime.MinValue is treated as no pick and leaves StartDate unchanged.
            // Otherwise both StartDate and the seed for the next pick are updated.
            if (item != DateTime.MinValue)
            {
                StartDate = _selectedStartDate = item;
            }
        }
    }
}
