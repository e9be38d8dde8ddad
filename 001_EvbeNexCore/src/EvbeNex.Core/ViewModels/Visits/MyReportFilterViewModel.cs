/*
 * Lets the user choose a customer, a visit type, a report status and a start date to filter visit
 * reports, then hands that choice back to the page that opened it. Prepare receives the previous
 * filter or null, and InitData turns it into one key/value selection per field. A field that is
 * not set falls back to a null key with the localized "All" text. Each choose command opens a
 * popup seeded with the current selection and replaces that selection only when the popup returns
 * something. Apply copies the selections into one VisitFilterResponse and returns it as the
 * result. Reset returns the same object with every field cleared.
 */
using System;
using System.Collections.Generic;
using I18NPortable;
using EvbeNex.Core.Customs;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Visits
{
    public class MyReportFilterViewModel : ChildDetailViewModel<VisitFilterResponse, VisitFilterResponse>
    {
        /// <summary>
        /// Current customer selection; a null Key means no customer filter. It is replaced by a
        /// popup result or by SetDefaultCustomer, and it is handed to the result on apply.
        /// </summary>
        private KeyValueCommonResponse _keyValueCustomerResponse;
        private KeyValueCommonResponse _keyValueTypeOfVisitResponse;
        private KeyValueCommonResponse _keyValueReportStatusResponse;
        /// <summary>
        /// The single result object that both Apply and Reset fill and return. It is created in
        /// InitData, so Prepare must run before either command.
        /// </summary>
        private VisitFilterResponse _visitFilterResponse;
        /// <summary>
        /// The DateTime.Now starting value does not survive Prepare, because InitData sets
        /// StartDate in every branch, either to the passed date or to null.
        /// </summary>
        private DateTime? _startDate = DateTime.Now;
        /// <summary>
        /// Starting value for the date popup. It keeps default(DateTime), which is
        /// DateTime.MinValue, until a date is picked, and it is not filled from the incoming
        /// filter.
        /// </summary>
        private DateTime _selectedStartDate;
        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        private string _customer;
        private string _typeOfVisit;
        private string _reportStatus;
        private string _reportFilterTitle;
        private System.Windows.Input.ICommand _selectStartDateCommand;
        private System.Windows.Input.ICommand _chooseCustomerCommand;
        private System.Windows.Input.ICommand _chooseTypeOfVisitCommand;
        private System.Windows.Input.ICommand _chooseReportStatusCommand;
        private System.Windows.Input.ICommand _applyFilterCommand;
        private System.Windows.Input.ICommand _resetFilterCommand;
        private string AllText => Strings["All"];
        public string FilterReset => Strings["FilterReset"];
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





        /// <summary>
        /// Each command is created on first access and cached in its backing field, so bindings
        /// keep getting the same instance.
        /// </summary>
        public System.Windows.Input.ICommand SelectStartDateCommand => _selectStartDateCommand ?? (_selectStartDateCommand = new MvxLockedButtonCommand(OpenSelectStartDateHandler));
        public System.Windows.Input.ICommand ChooseCustomerCommand => _chooseCustomerCommand ?? (_chooseCustomerCommand = new MvxLockedButtonCommand(OnChooseCustomerCommand));
        public System.Windows.Input.ICommand ChooseTypeOfVisitCommand => _chooseTypeOfVisitCommand ?? (_chooseTypeOfVisitCommand = new MvxLockedButtonCommand(OnChooseTypeOfVisitCommand));
        public System.Windows.Input.ICommand ChooseReportStatusCommand => _chooseReportStatusCommand ?? (_chooseReportStatusCommand = new MvxLockedButtonCommand(OnChooseReportStatusCommand));
        public System.Windows.Input.ICommand ApplyFilterCommand => _applyFilterCommand ?? (_applyFilterCommand = new MvxLockedButtonCommand(OnApplyFilterCommand));
        public System.Windows.Input.ICommand ResetFilterCommand => _resetFilterCommand ?? (_resetFilterCommand = new MvxLockedButtonCommand(OnResetFilterCommand));




        public MyReportFilterViewModel()
        {
        }

        public override void Prepare(VisitFilterResponse parameter)
        {
            ReportFilterTitle = Strings["FilterReport"];
            InitData(parameter);
        }

        private void InitData(VisitFilterResponse parameter)
        {
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;

            if (_visitFilterResponse == null)
            {
                _visitFilterResponse = new VisitFilterResponse();
            }

            // A null parameter, as the list page passes before any filter has been applied, resets
            // all four fields to their "All" or empty defaults.
            if (parameter == null)
            {
                SetDefautVisitType();
                SetDefaultCustomer();
                SetDefautReportStatus();
                StartDate = null;
            }
            else
            {
                // A customer counts as chosen only when its key is non-empty. An existing
                // selection object is reused and overwritten rather than replaced.
                if (parameter.Customer !=null && !string.IsNullOrEmpty(parameter.Customer.Key))
                {
                    if (_keyValueCustomerResponse == null)
                        _keyValueCustomerResponse = new KeyValueCommonResponse();

                    _keyValueCustomerResponse.Key = parameter.Customer.Key;
                    _keyValueCustomerResponse.Value = parameter.Customer.Value;
                    CustomerNameDisplay = parameter.Customer.Value;
                }
                else
                {
                    SetDefaultCustomer();
                }

                if (parameter.TypeOfVisit!=null && !string.IsNullOrEmpty(parameter.TypeOfVisit.Key))
                {
                    if (_keyValueTypeOfVisitResponse == null)
                        _keyValueTypeOfVisitResponse = new KeyValueCommonResponse();

                    _keyValueTypeOfVisitResponse.Key = parameter.TypeOfVisit.Key;
                    _keyValueTypeOfVisitResponse.Value = parameter.TypeOfVisit.Value;
                    TypeOfVisitDisplay = parameter.TypeOfVisit.Value;
                }
                else
                {
                    SetDefautVisitType();
                }

                // Key holds the enum name so that ConvertKeyToStatus can map it back on apply, and
                // Value holds the localized label. For example, Approved gives Key "Approved" and
                // the text stored under "VisitReportApproved". Draft looks up its own enum name,
                // and any value not listed, such as All, shows the "NotUpdatedYet" text.
                if (parameter.visitReportStatus!=null)
                {
                    if (_keyValueReportStatusResponse == null)
                        _keyValueReportStatusResponse = new KeyValueCommonResponse();

                    _keyValueReportStatusResponse.Key = parameter.visitReportStatus.ToString();

                    if (parameter.visitReportStatus == VisitReportStatus.Draft)
                        ReportStatus = Strings[parameter.visitReportStatus.ToString()];
                    else if (parameter.visitReportStatus == VisitReportStatus.Approved)
                        ReportStatus = Strings["VisitReportApproved"];
                    else if (parameter.visitReportStatus == VisitReportStatus.Sent)
                        ReportStatus = Strings["VisitReportSent"];
                    else if (parameter.visitReportStatus == VisitReportStatus.Rejected)
                        ReportStatus = Strings["VisitReportRejected"];
                    else
                    {
                        ReportStatus = Strings["NotUpdatedYet"];
                    }
                    _keyValueReportStatusResponse.Value = ReportStatus;
                }
                else
                {
                    SetDefautReportStatus();
                }

                // DateTime.MinValue is treated the same as null, so an unset date never shows up
                // as a real date.
                if (parameter.StartDate != null && !parameter.StartDate.Equals(DateTime.MinValue))
                {
                    StartDate = parameter.StartDate;
                }
                else
                {
                    StartDate = null;
                }
            }
        }

        protected override void UnRegisterEvent()
        {

        }

        /// <summary>
        /// The null key is what the list page checks to leave the customer unfiltered; the field
        /// shows the localized "All" text.
        /// </summary>
        private void SetDefaultCustomer()
        {
            _keyValueCustomerResponse = new KeyValueCommonResponse();
            _keyValueCustomerResponse.Key = null;
            CustomerNameDisplay = _keyValueCustomerResponse.Value = Strings["All"];
        }

        private void SetDefautVisitType()
        {
            _keyValueTypeOfVisitResponse = new KeyValueCommonResponse();
            _keyValueTypeOfVisitResponse.Key = null;
            TypeOfVisitDisplay = _keyValueTypeOfVisitResponse.Value = Strings["All"];
        }

        /// <summary>
        /// The null key becomes Draft in ConvertKeyToStatus when the filter is applied, while the
        /// field still shows the localized "All" text.
        /// </summary>
        private void SetDefautReportStatus()
        {
            _keyValueReportStatusResponse = new KeyValueCommonResponse();
            _keyValueReportStatusResponse.Key = null;
            ReportStatus = _keyValueReportStatusResponse.Value = Strings["All"];
        }

        /// <summary>
        /// Passes the current selection to the popup so it starts from that selection. A null
        /// result leaves the current selection and its text unchanged. The visit type and report
        /// status handlers below follow the same pattern.
        /// </summary>
        private async void OnChooseCustomerCommand()
        {
            var keyValueCommonResponse = await NavigationService.Navigate<PopupSelectCustomerViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueCustomerResponse);
            if (keyValueCommonResponse == null)
                return;

            _keyValueCustomerResponse = keyValueCommonResponse;
            CustomerNameDisplay = _keyValueCustomerResponse?.Value;
        }

        private async void OnChooseTypeOfVisitCommand()
        {
            var keyValueCommonResponse = await NavigationService.Navigate<PopupTypeOfVisitViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueTypeOfVisitResponse);
            if (keyValueCommonResponse == null)
                return;

            _keyValueTypeOfVisitResponse = keyValueCommonResponse;
            TypeOfVisitDisplay = _keyValueTypeOfVisitResponse?.Value;
        }

        private async void OnChooseReportStatusCommand()
        {
            var keyValueCommonResponse = await NavigationService.Navigate<PopupReportStatusViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueReportStatusResponse);
            if (keyValueCommonResponse == null)
                return;

            _keyValueReportStatusResponse = keyValueCommonResponse;
            ReportStatus = _keyValueReportStatusResponse?.Value;
        }

        /// <summary>
        /// Stores the selection objects themselves in the result and converts the status key back
        /// to the enum. SetResult runs before Close, so the result is in place when the screen
        /// closes.
        /// </summary>
        private void OnApplyFilterCommand()
        {
            _visitFilterResponse.Customer = _keyValueCustomerResponse;
            _visitFilterResponse.TypeOfVisit = _keyValueTypeOfVisitResponse;
            _visitFilterResponse.StartDate = StartDate;
            _visitFilterResponse.visitReportStatus = ConvertKeyToStatus(_keyValueReportStatusResponse.Key);

            SetResult(_visitFilterResponse);
            Close();
        }

        /// <summary>
        /// Maps a key back to the enum by comparing it, case-sensitively, with each value's name. A
        /// null key, as the "All" default has, or an unknown key falls through to Draft. For
        /// example, "Sent" returns Sent, while "sent" returns Draft.
        /// </summary>
        private VisitReportStatus ConvertKeyToStatus(string key)
        {
            foreach (VisitReportStatus type in Enum.GetValues(typeof(VisitReportStatus)))
            {
                if (type.ToString().Equals(key))
                {
                    return type;
                }
            }

            return VisitReportStatus.Draft;
        }

        /// <summary>
        /// Clears the customer, type and date and sets the status to Draft, which the list page
        /// does not count as an active filter. It then returns at once and ignores whatever is
        /// selected on screen.
        /// </summary>
        private void OnResetFilterCommand()
        {
            _visitFilterResponse.Customer = null;
            _visitFilterResponse.TypeOfVisit = null;
            _visitFilterResponse.StartDate = null;
            _visitFilterResponse.visitReportStatus = VisitReportStatus.Draft;
            SetResult(_visitFilterResponse);
            Close();
        }

        /// <summary>
        /// Opens the date popup at the last picked date, which is DateTime.MinValue before any
        /// pick. A MinValue result counts as no choice and leaves StartDate as it is. The picked
        /// date is stored in both fields so the next open starts from it.
        /// </summary>
        private async void OpenSelectStartDateHandler()
        {
            var selectedDate = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(_selectedStartDate);
            if (selectedDate != DateTime.MinValue)
            {
                StartDate = _selectedStartDate = selectedDate;
            }
        }
    }
}
