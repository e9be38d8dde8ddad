/*
 * Shows the user's visit reports page by page with per-status counts, and lets the user narrow
 * them through MyReportFilterViewModel. The filter screen returns a VisitFilterResponse of
 * key/value selections. OnFilterCommand turns that response into the VisitFilter sent to
 * IVisitReportService. Both objects live in fields and are reused by every later load.
 * GetInitialData fetches the status counts and then the first page, scrolling appends further
 * pages, and refresh reloads the first page only; all of them share the _page field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Shared;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using I18NPortable;
using System.Threading;

namespace EvbeNex.Core.ViewModels.Visits
{
    public class MyReportListViewModel : ChildDetailViewModel
    {
        private readonly IVisitReportService _iVisitReportService;

        // Filter response
        private VisitFilterResponse _visitFilterResponse;

        // Filter model for api
        private VisitFilter _visitFilter;
        /// <summary>
        /// Index of the last page requested. Full reloads reset it to 0, and scrolling increments
        /// it before fetching.
        /// </summary>
        private int _page;

        private ICommand _scrollToBottomCommand;
        private ICommand _filterCommand;
        private ICommand _refreshCommand;
        private ICommand _createVisitCommand;

        // Filter amount
        private int _filterAmount;
        private string _visitCount;
        private string _reportFilterTitle;
        private List<VisitListItemViewModel> _visitMainItemViewModel;
        private bool _isRefreshing;
        /// <summary>
        /// Allows only one scroll-to-bottom load at a time, so two quick triggers cannot both
        /// increment _page and fetch concurrently.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private string _statusCount;
        private string _notYetUpdatedReportCount;
        private string _approvedReportCount;
        private string _sentReportCount;
        private string _rejectedReportCount;
        private bool _isReportListShown;
        /// <summary>
        /// Set once the filter popup is opened, after which OnActive skips its automatic load.
        /// Nothing in this class sets it back to false.
        /// </summary>
        private bool _isFilterClicked;

        public ICommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand));
        public ICommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxLockedButtonCommand(OnFilterCommand));
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommand));
        public ICommand CreateVisitCommand => _createVisitCommand ?? (_createVisitCommand = new MvxLockedButtonCommand(OnCreateVisitCommand));

        // Amount of filter
        public int FilterAmount
        {
            get => _filterAmount;
            set => SetProperty(ref _filterAmount, value);
        }

        // Display visit count
        public string VisitCount
        {
            get => _visitCount;
            set => SetProperty(ref _visitCount, value);
        }

        // Display report filter title
        public string ReportFilterTitle
        {
            get => _reportFilterTitle;
            set => SetProperty(ref _reportFilterTitle, value);
        }

        /// <summary>
        /// Every assignment also refreshes the counter text and the list's visibility. The count is
        /// zero-padded only for 1 to 9: 7 gives "07", 12 gives "12" and an empty list gives "0". A
        /// null list also gives "0" and hides the list.
        /// </summary>
        public List<VisitListItemViewModel> VisitMainItemViewModels
        {
            get => _visitMainItemViewModel;
            set
            {
                SetProperty(ref _visitMainItemViewModel, value);
                if (value != null)
                {
                    VisitCount = value.Count > 0 && value.Count < 10 ? "0" + value.Count.ToString() : value.Count.ToString();
                }
                else
                {
                    VisitCount = "0";
                }

                IsReportListShown = value != null && value.Any();
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public string StatusCount
        {
            get => _statusCount;
            set => SetProperty(ref _statusCount, value);
        }

        public string NotYetUpdatedReportCount
        {
            get => _notYetUpdatedReportCount;
            set => SetProperty(ref _notYetUpdatedReportCount, value);
        }

        public string ApprovedReportCount
        {
            get => _approvedReportCount;
            set => SetProperty(ref _approvedReportCount, value);
        }

        public string SentReportCount
        {
            get => _sentReportCount;
            set => SetProperty(ref _sentReportCount, value);
        }

        public string RejectedReportCount
        {
            get => _rejectedReportCount;
            set => SetProperty(ref _rejectedReportCount, value);
        }

        public bool IsReportListShown
        {
            get => _isReportListShown;
            set => SetProperty(ref _isReportListShown, value);
        }

        public bool IsFilterClicked
        {
            get => _isFilterClicked;
            set => SetProperty(ref _isFilterClicked, value);
        }

        /// <summary>
        /// Starts with Status Draft, so the first load requests Draft reports even though
        /// ProcessFilterAmount counts no filter.
        /// </summary>
        public MyReportListViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
            FilterAmount = 0;
            _visitFilter = new VisitFilter();
            _visitFilter.Status = VisitReportStatus.Draft;
        }

        /// <summary>
        /// Runs each time the page becomes active. The page index resets to 0 every time, but the
        /// load happens only while the filter popup has never been opened, because OnFilterCommand
        /// reloads on its own.
        /// </summary>
        public override async void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.Title = Strings["MyReport"].ToUpper();
            ChildMasterViewModel.IsAddCustomerIconShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;

            // Add default action
            _page = 0;

            if (!IsFilterClicked)
            {
                // Load report data
                await GetInitialData(_page, _visitFilter);
            }
        }

        /// <summary>
        /// Recomputes the filter badge and title on every appearance, and hides the master page's
        /// bottom menu and header icons.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ProcessFilterAmount();

            MasterViewModel.Instance.Title = Strings["MyReport"].ToUpper();
            ReportFilterTitle = Strings["FilterReport"].ToUpper();

            MasterViewModel.Instance.IsBottomMenuShown = false;
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        public override void Prepare()
        {

        }

        protected override void UnRegisterEvent()
        {

        }

        private async void OnFilterCommand()
        {
            // Set before navigating; from now on OnActive no longer reloads.
            IsFilterClicked = true;
            // Passes the last returned filter, which is null on first use, so the popup reopens
            // with the earlier choices.
            var filterResult = await NavigationService.Navigate<MyReportFilterViewModel, VisitFilterResponse, VisitFilterResponse>(_visitFilterResponse);

            // A null result keeps the current filter and list, and nothing is reloaded.
            if (filterResult == null)
                return;

            _visitFilterResponse = filterResult;

            // Assign model
            if (_visitFilterResponse.Customer !=null  && !string.IsNullOrEmpty(_visitFilterResponse.Customer.Key))
            {
                // The customer key must be a GUID string here; otherwise Guid.Parse throws a
                // FormatException.
                _visitFilter.CustomerId = Guid.Parse(_visitFilterResponse.Customer.Key);
            }
            else
            {
                _visitFilter.CustomerId = null;
            }

            // Assign startdate
            _visitFilter.StartDate = _visitFilterResponse?.StartDate;

            // Assign visit type
            if (_visitFilterResponse.TypeOfVisit != null && !string.IsNullOrEmpty(_visitFilterResponse.TypeOfVisit.Key))
            {
                // A visit type whose text matches the localized "All" is sent unfiltered, even if
                // it carries a key.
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

            // All is sent as a null Status. Any other value, including Draft from a default or
            // reset filter, is sent unchanged.
            _visitFilter.Status = _visitFilterResponse?.visitReportStatus == VisitReportStatus.All ? null : _visitFilterResponse?.visitReportStatus;

            // Recounts before reloading, so the badge matches the filter about to be used.
            ProcessFilterAmount();

            // Add default action
            _page = 0;

            // Load data
            await GetInitialData(_page, _visitFilter);
        }

        /// <summary>
        /// Compares the trimmed value with the localized "All" text, ignoring case through ToUpper;
        /// if that text is "All", then " all " matches. A null or empty value never matches.
        /// </summary>
        private bool CheckValueIsAll(KeyValueCommonResponse customerResponse)
        {
            if(customerResponse != null && !string.IsNullOrEmpty(customerResponse.Value))
            {
                if (customerResponse.Value.Trim().ToUpper() == Strings["All"].ToUpper())
                    return true;
            }
            return false;
        }

        // Display amount of the filtering
        private void ProcessFilterAmount()
        {
            // Counts active filters, four at most. For example, a start date, a customer with a
            // key and status Draft give 2, because Draft is the default and is not counted. A type
            // whose text is "All" is skipped as well.
            var filterAmount = 0;

            if (_visitFilterResponse != null)
            {
                if (_visitFilterResponse.StartDate != null)
                    filterAmount++;

                if (_visitFilterResponse.Customer != null && !string.IsNullOrEmpty(_visitFilterResponse.Customer.Key))
                    filterAmount++;

                if (_visitFilterResponse.TypeOfVisit != null && !string.IsNullOrEmpty(_visitFilterResponse.TypeOfVisit.Key) && !CheckValueIsAll(_visitFilterResponse.TypeOfVisit))
                    filterAmount++;

                if (_visitFilterResponse.visitReportStatus != null && _visitFilterResponse.visitReportStatus != VisitReportStatus.Draft)
                    filterAmount++;

                FilterAmount = filterAmount;
            }
            else
            {
                FilterAmount = 0;
            }

            // The title switches to "Filtering" as soon as at least one filter is counted.
            if (FilterAmount == 0)
            {
                ReportFilterTitle = Strings["FilterReport"].ToUpper();
            }
            else
            {
                ReportFilterTitle = Strings["Filtering"].ToUpper();
            }
        }

        /// <summary>
        /// Shows the busy indicator, loads the five status counts and then the given page, and
        /// hides the indicator. The counts use the same filter as the list. A null count result
        /// passes null values to ConvertToStatusFormat.
        /// </summary>
        private async Task GetInitialData(int page, VisitFilter visitFilter)
        {
            ChildMasterViewModel.ShowIndicator(null);

            var resultCount = await _iVisitReportService.GetVisitReportCount(visitFilter);
            StatusCount = StringHelper.ConvertToStatusFormat(resultCount?.VisitCount);
            NotYetUpdatedReportCount = StringHelper.ConvertToStatusFormat(resultCount?.ReportNotYetUpdatedCount);
            ApprovedReportCount = StringHelper.ConvertToStatusFormat(resultCount?.ReportApprovedCount);
            SentReportCount = StringHelper.ConvertToStatusFormat(resultCount?.ReportSentCount);
            RejectedReportCount = StringHelper.ConvertToStatusFormat(resultCount?.ReportRejectedCount);

            await LoadData(page, visitFilter);

            ChildMasterViewModel.HideIndicator();
        }

        private async void OnScrollToBottomCommand()
        {
            // Waits here instead of skipping, so a second trigger loads the next page after the
            // first one finishes.
            await _lock.WaitAsync();

            try
            {
                IsRefreshing = true;
                // The page number goes up before the request and stays up even if the page comes
                // back empty.
                _page = _page + 1;

                var listReportMain = await _iVisitReportService.GetReportsFilter(_page, _visitFilter);
                var list = listReportMain?.Select(k => new VisitListItemViewModel(k, true)).ToList();

                // Update
                if (list != null && list.Any())
                {
                    // Appends to the current list, or to a new one if the list is null, and the
                    // setter recounts. An empty or null page leaves the list unchanged.
                    VisitMainItemViewModels = (VisitMainItemViewModels ?? new List<VisitListItemViewModel>())
                        .Concat(list)
                        .ToList();
                }

                IsRefreshing = false;
            }
            finally
            {
                // Released in finally, so a failing request does not block later scroll loads.
                _lock.Release();
            }
        }

        /// <summary>
        /// Reloads only the first page; the status counts keep the values from the last
        /// GetInitialData. It does not take the scroll lock.
        /// </summary>
        private async void OnRefreshCommand()
        {
            IsRefreshing = true;
            _page = 0;
            await LoadData(_page, _visitFilter);
            IsRefreshing = false;
        }

        /// <summary>
        /// Replaces the whole list with the requested page. A null service result clears the list,
        /// which sets VisitCount to "0" and hides it.
        /// </summary>
        private async Task LoadData(int page, VisitFilter visitFilter)
        {
            var listReportMain = await _iVisitReportService.GetReportsFilter(page, visitFilter);
            VisitMainItemViewModels = listReportMain?.Select(k => new VisitListItemViewModel(k, true)).ToList();
        }

        private void OnCreateVisitCommand()
        {
            // Not awaited, so the command returns as soon as navigation starts.
            NavigationService.Navigate<CreateVisitViewModel>();
        }
    }
}
