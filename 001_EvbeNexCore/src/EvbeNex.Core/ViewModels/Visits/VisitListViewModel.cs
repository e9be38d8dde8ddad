/*
 * Shows a paged list of visits that have no report status and start today or later, and loads more
 * pages as the user scrolls to the bottom. It keeps a VisitFilter for the service, built from the
 * VisitFilterResponse returned by VisitFilterViewModel. The current page index is shared by
 * activation, filtering, refresh and scroll: the first three reset it to 0 and replace the list,
 * while scrolling advances it and appends. The header shows a count of sent visit reports, fetched
 * without the user's filter, and a title that changes once any filter is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using MvvmCross.WeakSubscription;
namespace EvbeNex.Core.ViewModels.Visits
{
	public class VisitListViewModel : ChildDetailViewModel
	{
		private readonly IVisitReportService _iVisitReportService;

		/// <summary>
		/// A single-permit semaphore that makes scroll-to-bottom loads run one at a time, so quick
		/// repeated triggers cannot increment _page twice or append pages in parallel. Refresh and
		/// filter loads do not take it.
		/// </summary>
		private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

		/// <summary>
		/// Holds the last response from the filter screen and is passed back to it, so earlier
		/// selections reappear. It is null until a filter is first applied.
		/// </summary>
		private VisitFilterResponse _visitFilterResponse;

		/// <summary>
		/// This one instance is changed in place by OnFilterCommand and reused for every page
		/// request.
		/// </summary>
		private VisitFilter _visitFilter;
		/// <summary>
		/// Zero-based page index sent to GetVisitFilter.
		/// </summary>
		private int _page;

		private ICommand _scrollToBottomCommand;

		private ICommand _filterCommand;

		private ICommand _refreshCommand;

		private ICommand _createVisitCommand;

		private string _visitFilterTitle;

		private int _filterAmount;

		private string _visitCount;

		private bool _isVisitListShown;

		private List<VisitListItemViewModel> _visitMainItemViewModel;

		private bool _isRefreshing;

		private bool _isFilterClicked;

		public ICommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand));

		public ICommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxLockedButtonCommand(OnFilterCommand));

		public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommand));

		public ICommand CreateVisitCommand => _createVisitCommand ?? (_createVisitCommand = new MvxLockedButtonCommand(OnCreateVisitCommand));

		public string VisitFilterTitle
		{
			get
			{
				return _visitFilterTitle;
			}
			set
			{
				SetProperty(ref _visitFilterTitle, value, "VisitFilterTitle");
			}
		}

		public string CreateNewVisit => base.Strings["CreateNewVisit"];

		public int FilterAmount
		{
			get
			{
				return _filterAmount;
			}
			set
			{
				SetProperty(ref _filterAmount, value, "FilterAmount");
			}
		}

		public string VisitCount
		{
			get
			{
				return _visitCount;
			}
			set
			{
				SetProperty(ref _visitCount, value, "VisitCount");
			}
		}

		public bool IsVisitListShown
		{
			get
			{
				return _isVisitListShown;
			}
			set
			{
				SetProperty(ref _isVisitListShown, value, "IsVisitListShown");
			}
		}

		public List<VisitListItemViewModel> VisitMainItemViewModels
		{
			get
			{
				return _visitMainItemViewModel;
			}
			set
			{
				SetProperty(ref _visitMainItemViewModel, value, "VisitMainItemViewModels");
				// The list counts as shown only when it has at least one item; both null and empty
				// hide it.
				IsVisitListShown = value?.Any() == true;
			}
		}

		public bool IsRefreshing
		{
			get
			{
				return _isRefreshing;
			}
			set
			{
				SetProperty(ref _isRefreshing, value, "IsRefreshing");
			}
		}

		public bool IsFilterClicked
		{
			get
			{
				return _isFilterClicked;
			}
			set
			{
				SetProperty(ref _isFilterClicked, value, "IsFilterClicked");
			}
		}

		public VisitListViewModel(IVisitReportService iVisitReportService)
		{
			_iVisitReportService = iVisitReportService;
			FilterAmount = 0;
			_visitFilter = new VisitFilter();
			MasterViewModel.Instance.Title = base.Strings["VisitList"].ToUpper();
		}

		public override async void OnActive()
		{
			base.OnActive();
			_page = 0;
			// Once the filter screen has been opened, this class never sets IsFilterClicked back
			// to false. Later activations therefore only reset _page, and loading is left to the
			// filter result or a refresh.
			if (!IsFilterClicked)
			{
				await GetInitialData(0, _visitFilter);
			}
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Recomputes the badge count and title each time the view appears, from the last
			// stored filter response.
			ProcessFilterAmount();
			ChildMasterViewModel.Title = base.Strings["VisitList"].ToUpper();
			ChildMasterViewModel.IsBottomMenuShown = false;
			ChildMasterViewModel.IsUnreadAnswerIconShown = false;
			ChildMasterViewModel.IsAddVisitIconShown = false;
			ChildMasterViewModel.IsAddCustomerIconShown = false;
		}

		public override void Prepare()
		{
		}

		protected override void UnRegisterEvent()
		{
		}

		private async void OnFilterCommand()
		{
			IsFilterClicked = true;
			// A null result means the filter screen was closed without applying anything, so
			// neither the filter nor the list changes.
			VisitFilterResponse viewModel = await base.NavigationService.Navigate<VisitFilterViewModel, VisitFilterResponse, VisitFilterResponse>(_visitFilterResponse);
			if (viewModel == null)
			{
				return;
			}
			_visitFilterResponse = viewModel;
			if (_visitFilterResponse.Customer != null && !string.IsNullOrEmpty(_visitFilterResponse.Customer.Key))
			{
				// The customer Key must be a GUID string, because Guid.Parse throws on any other
				// text.
				_visitFilter.CustomerId = Guid.Parse(_visitFilterResponse.Customer.Key);
			}
			else
			{
				_visitFilter.CustomerId = null;
			}
			_visitFilter.StartDate = _visitFilterResponse?.StartDate;
			if (_visitFilterResponse != null && _visitFilterResponse.TypeOfVisit != null && !string.IsNullOrEmpty(_visitFilterResponse.TypeOfVisit.Key))
			{
				// A visit type whose Value contains the localized "All" text, ignoring case, is
				// treated as no type filter even when it carries a Key.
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
			// Status is always cleared, so any status set on the shared filter object does not
			// carry over into the list query.
			_visitFilter.Status = null;
			ProcessFilterAmount();
			_page = 0;
			await GetInitialData(_page, _visitFilter);
		}

		/// <summary>
		/// Adds one for each active criterion: a start date, a keyed customer, and a keyed visit
		/// type that is not "All". For example, a date plus a keyed customer gives 2 and the
		/// "Filtering" title, while no criteria give 0 and the "VisitFilter" title.
		/// </summary>
		private void ProcessFilterAmount()
		{
			int num = 0;
			if (_visitFilterResponse != null)
			{
				if (_visitFilterResponse.StartDate.HasValue)
				{
					num++;
				}
				if (_visitFilterResponse.Customer != null && !string.IsNullOrEmpty(_visitFilterResponse.Customer.Key))
				{
					num++;
				}
				if (_visitFilterResponse.TypeOfVisit != null && !string.IsNullOrEmpty(_visitFilterResponse.TypeOfVisit.Key) && !CheckValueIsAll(_visitFilterResponse.TypeOfVisit))
				{
					num++;
				}
				FilterAmount = num;
			}
			else
			{
				FilterAmount = 0;
			}
			if (FilterAmount == 0)
			{
				VisitFilterTitle = base.Strings["VisitFilter"].ToUpper();
			}
			else
			{
				VisitFilterTitle = base.Strings["Filtering"].ToUpper();
			}
		}

		private async Task GetInitialData(int page, VisitFilter visitFilter)
		{
			// The loading indicator covers both service calls in LoadData.
			ChildMasterViewModel.ShowIndicator(null);
			await LoadData(page, visitFilter);
			ChildMasterViewModel.HideIndicator();
		}

		private async void OnScrollToBottomCommand()
		{
			await _lock.WaitAsync();
			try
			{
				IsRefreshing = true;
				// The page is advanced before the request, so it stays advanced even when that
				// page brings back no new items.
				_page++;
				IEnumerable<ShortVisit> obj = await _iVisitReportService.GetVisitFilter(_page, _visitFilter);
				// Applies the same client-side rule as LoadData. Only visits with no report status
				// whose start date is today or later are kept, comparing dates only, so a visit at
				// 08:00 today is kept even at 15:00.
				List<VisitListItemViewModel> list = obj?.Where((ShortVisit v) => !v.VisitReportStatus.HasValue && DateTime.Compare(v.StartDate.Date, DateTime.Now.Date) >= 0).Select((ShortVisit k) => new VisitListItemViewModel(k, false)).ToList();
				if (list != null && list.Any())
				{
					// A new concatenated list is assigned instead of adding to the existing one,
					// so the property setter raises its change notification and updates
					// IsVisitListShown.
					VisitMainItemViewModels = VisitMainItemViewModels.Concat(list).ToList();
				}
				IsRefreshing = false;
			}
			finally
			{
				_lock.Release();
			}
		}

		private async void OnRefreshCommand()
		{
			IsRefreshing = true;
			// A refresh goes back to the first page and replaces the whole list, dropping any
			// pages appended by scrolling.
			_page = 0;
			await LoadData(_page, _visitFilter);
			IsRefreshing = false;
		}

		private async Task LoadData(int page, VisitFilter visitFilter)
		{
			// The count request builds its own filter with only Status Sent, so VisitCount ignores
			// the user's customer, type and date criteria.
			VisitReportCount response = await _iVisitReportService.GetVisitReportCount(new VisitFilter
			{
				Status = VisitReportStatus.Sent
			});
			VisitCount = StringHelper.ConvertToStatusFormat(response?.VisitCount);
			IEnumerable<ShortVisit> obj = await _iVisitReportService.GetVisitFilter(page, visitFilter);
			// Results are filtered after paging, so a page can yield fewer items than the service
			// returned, or none. In that case IsVisitListShown becomes false.
			VisitMainItemViewModels = obj?.Where((ShortVisit v) => !v.VisitReportStatus.HasValue && DateTime.Compare(v.StartDate.Date, DateTime.Now.Date) >= 0).Select((ShortVisit k) => new VisitListItemViewModel(k, false)).ToList();
		}

		private void OnCreateVisitCommand()
		{
			// The origin is recorded in the shared DataModel before navigating, so the create
			// screen can tell it was opened from this list.
			DataModel.JumpFromToCreateVisit = JumpFromToCreateVisit.ListVisitView;
			NavigationService.Navigate<CreateVisitViewModel>();
		}

		/// <summary>
		/// Despite the parameter name, this is used for visit types: it checks whether Value
		/// contains the localized "All" text, ignoring case, and returns false for a null response
		/// or an empty Value.
		/// </summary>
		private bool CheckValueIsAll(KeyValueCommonResponse customerResponse)
		{
			if (customerResponse != null && !string.IsNullOrEmpty(customerResponse.Value) && customerResponse.Value.ToUpper().Contains(base.Strings["All"].ToUpper()))
			{
				return true;
			}
			return false;
		}
	}
}
