/*
 * Shows a paged list of received visit reports, with approved, new and rejected counts, narrowed
 * through a separate filter screen. One `VisitFilter` and one page counter drive every load.
 * `OnActive` and `OnFilterCommand` reset the page to zero and call `GetInitialData`, which fetches
 * the counts and then the first page through `LoadData`. Refresh reloads only page zero of the
 * list, and scroll-to-bottom appends the next page under a semaphore. The response from the filter
 * screen is kept, so it can be handed back on the next visit and so `ProcessFilterAmount` can
 * count the active criteria for the filter title.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;

using MvvmCross.Commands;
using Newtonsoft.Json;

using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;

using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using System.Threading;
using EvbeNex.Core.Helpers;
using MvvmCross.Views;
using EvbeNex.Shared.Enums;
using EvbeNex.Core.DataModels.Responses;

namespace EvbeNex.Core.ViewModels.Visits
{
    public class MyReceivedReportListViewModel : ChildDetailViewModel
    {
        private readonly IVisitReportService _iVisitReportService;
        /// <summary>
        /// Last response confirmed on the filter screen; null until one is applied, and passed back
        /// to that screen when it is opened again.
        /// </summary>
        private VisitFilterResponse _visitFilterResponse;
        /// <summary>
        /// Request filter sent with every count and list call; it starts out with status `All` and
        /// no other criteria.
        /// </summary>
        private VisitFilter _visitFilter;
        /// <summary>
        /// Zero-based page index; set to 0 on activation, on filtering and on refresh, and raised
        /// by one for each scroll-to-bottom load.
        /// </summary>
        private int _page;
        /// <summary>
        /// Lets only one scroll-to-bottom load run at a time, so overlapping triggers can't both
        /// advance `_page` and append their pages out of order.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);


        private ICommand _scrollToBottomCommand;
        private ICommand _filterCommand;
        private ICommand _refreshCommand;
        private int _filterAmount;
        private string _reportFilterTitle;
        private List<VisitListItemViewModel> _receivedReportMainItemViewModel;
        private bool _isRefreshing;
        private string _newReceivedReportCount;
        private string _approvedReceivedReportCount;
        private string _rejectedReceivedReportCount;
        private bool _isReceivedReportListShown;
        /// <summary>
        /// Once true, `OnActive` no longer loads data itself, leaving the reload to
        /// `OnFilterCommand`.
        /// </summary>
        private bool _isFilterClicked;
        public ICommand ScrollToBottomCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always get the same command
                // instance.
                _scrollToBottomCommand = _scrollToBottomCommand ?? new MvxLockedButtonCommand(OnScrollToBottomCommand);
                return _scrollToBottomCommand;
            }
        }
        public ICommand FilterCommand
        {
            get
            {
                _filterCommand = _filterCommand ?? new MvxLockedButtonCommand(OnFilterCommand);
                return _filterCommand;
            }
        }
        public ICommand RefreshCommand
        {
            get
            {
                _refreshCommand = _refreshCommand ?? new MvxLockedButtonCommand(OnRefreshCommand);
                return _refreshCommand;
            }
        }
        public int FilterAmount
        {
            get => _filterAmount;
            set => SetProperty(ref _filterAmount, value);
        }
        public string ReportFilterTitle
        {
            get => _reportFilterTitle;
            set => SetProperty(ref _reportFilterTitle, value);
        }
        public List<VisitListItemViewModel> ReceivedReportMainItemViewModels
        {
            get => _receivedReportMainItemViewModel;
            set
            {
                SetProperty(ref _receivedReportMainItemViewModel, value);
                // Derived flag: a null or empty list gives false, so the list is hidden whenever a
                // load returns nothing.
                IsReceivedReportListShown = value != null && value.Any();
            }
        }
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }
        public string NewReceivedReportCount
        {
            get => _newReceivedReportCount;
            set => SetProperty(ref _newReceivedReportCount, value);
        }
        public string ApprovedReceivedReportCount
        {
            get => _approvedReceivedReportCount;
            set => SetProperty(ref _approvedReceivedReportCount, value);
        }
        public string RejectedReceivedReportCount
        {
            get => _rejectedReceivedReportCount;
            set => SetProperty(ref _rejectedReceivedReportCount, value);
        }
        public bool IsReceivedReportListShown
        {
            get => _isReceivedReportListShown;
            set => SetProperty(ref _isReceivedReportListShown, value);
        }
        public bool IsFilterClicked
        {
            get => _isFilterClicked;
            set => SetProperty(ref _isFilterClicked, value);
        }
        public MyReceivedReportListViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
            this.FilterAmount = 0;
            _visitFilter = new VisitFilter();
            // Default filter asks for every status, with no customer, visit type, salesman or date
            // restriction.
            _visitFilter.Status = VisitReportStatus.All;
        }
        public override async void OnActive()
        {
            base.OnActive();
            _page = 0;
            // Skipped after the filter screen has been opened, since `OnFilterCommand` reloads
            // with the new criteria when it returns.
            if (!IsFilterClicked)
            {
                await GetInitialData(_page, _visitFilter);
            }
            ChildMasterViewModel.Title = Strings["ReceivedReport"].ToUpper();

            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
        }
        public override void Prepare()
        {
        }
        protected override void UnRegisterEvent()
        {
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Recomputes the active-criteria count so the filter title is correct whenever the
            // view appears again.
            ProcessFilterAmount();
            MasterViewModel.Instance.Title
                    = Strings["ReceivedReport"].ToUpper();
            this.ReportFilterTitle = Strings["FilterReport"].ToUpper();
            MasterViewModel.Instance.IsBottomMenuShown = false;
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        private async void OnFilterCommand()
        {
            this.IsFilterClicked = true;
            var reportFilterResponse = await NavigationService.Navigate<MyReceivedReportFilterViewModel, VisitFilterResponse,
                VisitFilterResponse>(_visitFilterResponse);
            // A null result means the filter screen closed without applying anything, so the
            // filter, the counts and the list stay as they were.
            if (reportFilterResponse == null)
            {
                return;
            }
            this._visitFilterResponse = reportFilterResponse;
            // A missing customer or an empty key clears the customer criterion instead of keeping
            // the previous one.
            if (_visitFilterResponse.Customer != null && !string.IsNullOrEmpty(_visitFilterResponse.Customer.Key))
            {
                _visitFilter.CustomerId = Guid.Parse(_visitFilterResponse.Customer.Key);
            }
            else
            {
                _visitFilter.CustomerId = null;
            }
            // The start date is copied as it is, so a null date removes the date restriction.
            _visitFilter.StartDate = _visitFilterResponse?.StartDate;
            if (_visitFilterResponse != null && this._visitFilterResponse.TypeOfVisit != null && ! string.IsNullOrEmpty(_visitFilterResponse.TypeOfVisit.Key))
            {
                // Picking the "All" entry sends no visit-type id, which means no restriction.
                if (CheckValueIsAll(_visitFilterResponse.TypeOfVisit))
                {
                    _visitFilter.VisitTypeId = null;
                }
                else
                {
                    _visitFilter.VisitTypeId = Guid.Parse(_visitFilterResponse.TypeOfVisit.Key);
                }
            }
            else
            {
                _visitFilter.VisitTypeId = null;
            }
            // Same rule as visit type: an "All" entry, a missing employee or an empty key leaves
            // `SaleManId` null.
            if (_visitFilterResponse != null && this._visitFilterResponse.MyEmployee != null && !string.IsNullOrEmpty(_visitFilterResponse.MyEmployee.Key))
            {
                if (CheckValueIsAll(_visitFilterResponse.MyEmployee))
                {
                    _visitFilter.SaleManId = null;
                }
                else
                {
                    _visitFilter.SaleManId = Guid.Parse(_visitFilterResponse?.MyEmployee.Key);
                }
            }
            else
            {
                _visitFilter.SaleManId = null;
            }
            // `NotCreated` becomes a null status, so no status criterion is sent; any other value
            // is passed through unchanged.
            _visitFilter.Status = _visitFilterResponse.visitReportStatus == VisitReportStatus.NotCreated ? null : _visitFilterResponse.visitReportStatus;
            ProcessFilterAmount();
            _page = 0;
            await GetInitialData(_page, _visitFilter);
        }
        /// <summary>
        /// Compares `Value` without regard to case against the localized "All" string and against a
        /// fixed literal; a null response or an empty `Value` returns false.
        /// </summary>
        private bool CheckValueIsAll(KeyValueCommonResponse customerResponse)
        {
            if (customerResponse != null && !String.IsNullOrEmpty(customerResponse.Value) && (customerResponse.Value.ToUpper().Equals(Strings["All"].ToUpper()) || customerResponse.Value.ToUpper().Equals("Tất cả".ToUpper())))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts the criteria set on the last response. For example, a start date, a customer key,
        /// visit type "All", status `All` and a specific employee give 3, so the title becomes
        /// "Filtering"; no response at all gives 0 and "Filter report".
        /// </summary>
        private void ProcessFilterAmount()
        {
            int counter = 0;
            if (_visitFilterResponse != null)
            {
                if (_visitFilterResponse.StartDate != null)
                {
                    counter = counter + 1;
                }
                // Unlike visit type and employee, a customer is counted whenever it has a key,
                // with no "All" check.
                if (_visitFilterResponse.Customer != null && !string.IsNullOrEmpty(_visitFilterResponse.Customer.Key))
                {
                    counter = counter + 1;
                }
                if (_visitFilterResponse.TypeOfVisit != null && !string.IsNullOrEmpty(_visitFilterResponse.TypeOfVisit.Key))
                {
                    if (!CheckValueIsAll(_visitFilterResponse.TypeOfVisit))
                    {
                        counter = counter + 1;
                    }
                }

                // Status counts only when it is set and is not `All`.
                if (_visitFilterResponse.visitReportStatus != null && _visitFilterResponse.visitReportStatus != VisitReportStatus.All)
                {
                    counter = counter + 1;
                }
                if (_visitFilterResponse.MyEmployee != null && !string.IsNullOrEmpty(_visitFilterResponse.MyEmployee.Key))
                {
                    if (!CheckValueIsAll(_visitFilterResponse.MyEmployee))
                    {
                        counter = counter + 1;
                    }
                }
                this.FilterAmount = counter;
            }
            else
            {
                this.FilterAmount = 0;
            }
            if (this.FilterAmount == 0)
            {
                this.ReportFilterTitle = Strings["FilterReport"].ToUpper();
            }
            else
            {
                this.ReportFilterTitle = Strings["Filtering"].ToUpper();
            }
        }


        private async Task GetInitialData(int page, VisitFilter visitFilter)
        {
            // The indicator is hidden only after both the counts and the first page have loaded.
            ChildMasterViewModel.ShowIndicator();
            var count = await this._iVisitReportService.GetReceivedReportCount(visitFilter);
            // When the count call returns null, each conversion receives a null value.
            this.ApprovedReceivedReportCount = (count?.ReportApprovedCount).ConvertToStatusFormat();
            this.NewReceivedReportCount = (count?.ReportSentCount).ConvertToStatusFormat();
            this.RejectedReceivedReportCount = (count?.ReportRejectedCount).ConvertToStatusFormat();
            await LoadData(page, visitFilter);
            ChildMasterViewModel.HideIndicator();
        }

        /// <summary>
        /// Loads the page after the current one and appends it to the list.
        /// </summary>
        private async void OnScrollToBottomCommand()
        {
            await _lock.WaitAsync();
            try
            {
                IsRefreshing = true;
                // The page is advanced before the fetch and is not rolled back when the result is
                // empty, so later scrolls request pages after it.
                this._page = this._page + 1;
                var shortVisitList = await _iVisitReportService.GetReceivedReportFilter(_page, _visitFilter);
                var visitListItemViewModelList = shortVisitList?.Select(k => new VisitListItemViewModel(k, true)).ToList();
                // A null or empty page leaves the current list untouched.
                if (visitListItemViewModelList != null && visitListItemViewModelList.Any())
                {
                    // Builds a new list rather than adding in place, so the setter raises the
                    // change notice and recomputes `IsReceivedReportListShown`.
                    ReceivedReportMainItemViewModels = (ReceivedReportMainItemViewModels ?? new List<VisitListItemViewModel>()).Concat(visitListItemViewModelList).ToList();
                }
                IsRefreshing = false;
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Reloads page zero with the current filter but leaves the three status counts as they
        /// are; it does not take `_lock`.
        /// </summary>
        private async void OnRefreshCommand()
        {
            IsRefreshing = true;
            _page = 0;
            await LoadData(_page, _visitFilter);
            IsRefreshing = false;
        }

        /// <summary>
        /// Replaces the whole list with the requested page; a null result sets the list to null,
        /// which hides it.
        /// </summary>
        private async Task LoadData(int page, VisitFilter visitFilter)
        {
            var shortVisitList = await _iVisitReportService.GetReceivedReportFilter(page, visitFilter);
            ReceivedReportMainItemViewModels = shortVisitList?.Select(k => new VisitListItemViewModel(k, true)).ToList();
        }
    }
}
