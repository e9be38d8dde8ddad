/*
 * Shows a supporter's support requests as a list of question items, with status, time and vote
 * filters, pull-to-refresh and paging in blocks of ten. GetData loads the first ten requests into
 * the shared DataModel.SupportRequests list and sets _questionIndex to how many arrived.
 * OnScrollToBottomCommand appends further requests from that list or from the service and advances
 * _questionIndex. A filter returned by QuestionFilterViewModel replaces the list through
 * GetDataWithFilter and is kept in _supportRequestFilter, so RefreshData can repeat it.
 * QuestionMessage broadcasts copy filter state into the header items, and OnItemClick hands the
 * latest one to DataModel so that OnActive skips reloading while it is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Support
{
    public class QuestionsSupporterViewModel : DetailViewModel
    {
        /// <summary>
        /// Single-slot semaphore that serializes page loads in OnScrollToBottomCommand, so two
        /// loads never advance _questionIndex at the same time.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        private ObservableCollection<FilterItemSupportViewModel> _filterItemViewModel;
        private List<FilterOptionSupportItemViewModel> _filterOptionItemViewModel;
        private bool _isRefreshing;
        private ObservableCollection<QuestionItemViewModel> _questionItemViewModels;
        private string _filterContentValue;
        private int _filterAmount;
        private int _newAmount;
        private int _receivedAmount;
        private int _answeredAmount;
        /// <summary>
        /// Number of requests loaded so far, used as the offset for the next service call; paging
        /// continues only while it is a multiple of ten.
        /// </summary>
        private int _questionIndex;
        /// <summary>
        /// Token given to the background load in OnActive; it is cancelled and replaced whenever a
        /// QuestionMessage with filter data arrives.
        /// </summary>
        private CancellationTokenSource _questionCancellation;
        private readonly MvxSubscriptionToken _questionMessageToken;
        /// <summary>
        /// Set by OnItemClick so that UnRegisterEvent keeps DataModel.QuestionMessage when leaving
        /// for a question detail.
        /// </summary>
        private bool _isGoingToDetail;
        /// <summary>
        /// Last QuestionMessage that carried filter data; OnItemClick passes it on to DataModel.
        /// </summary>
        private QuestionMessage _questionMessage;
        private string _curentFilterContentValue;
        /// <summary>
        /// Filter used for the last filtered load; null means the list is unfiltered, and
        /// RefreshData picks its reload path on this.
        /// </summary>
        private SupportRequestFilter _supportRequestFilter;
        /// <summary>
        /// Re-entry guard for OnScrollToBottomCommand; it is cleared in that method's finally block
        /// and by RefreshData and ResetFilterData.
        /// </summary>
        private bool isOnScrolledBottom;

        public QuestionsSupporterViewModel(ISupportService supportService)
        {
            MasterViewModel.Instance.UpdateTitle("QuestionList", true);
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            // The subscription token is kept so UnRegisterEvent can remove exactly this handler.
            _questionMessageToken = Messenger.Subscribe<QuestionMessage>(OnQuestionMessage);
            _supportService = supportService;
            _questionCancellation = new CancellationTokenSource();
            // One header item per filter type; the Selected properties and OnQuestionMessage
            // dereference the FirstOrDefault result, so each type must stay present here.
            FilterItemViewModels = new ObservableCollection<FilterItemSupportViewModel>
            {
                new FilterItemSupportViewModel(null, SupportFilter.Status, null),
                new FilterItemSupportViewModel(null, SupportFilter.Time, null),
                new FilterItemSupportViewModel(null, SupportFilter.Vote, null)
            };
        }

        #region Tab header
        public string New => Strings["New"].ToUpper();
        public string Received => Strings["Received"].ToUpper();
        public string Answered => Strings["Answer"].ToUpper();
#endregion
        #region property
        /// <summary>
        /// Each reads the FilterId of the header item for its filter type.
        /// </summary>
        private int SelectedStatus => FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status).FilterId;
        private int SelectedTime => FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time).FilterId;
        private int SelectedVote => FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote).FilterId;
        public ObservableCollection<FilterItemSupportViewModel> FilterItemViewModels
        {
            get => _filterItemViewModel;
            set
            {
                _filterItemViewModel = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }
        public List<FilterOptionSupportItemViewModel> FilterOptionItemViewModels
        {
            get => _filterOptionItemViewModel;
            set
            {
                _filterOptionItemViewModel = value;
                RaisePropertyChanged(() => FilterOptionItemViewModels);
            }
        }

        /// <summary>
        /// Determines whether this instance is refreshing.
        /// </summary>
        /// <value><c>true</c> if this instance is refreshing; otherwise, <c>false</c>.</value>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set { _isRefreshing = value; RaisePropertyChanged(() => IsRefreshing); }
        }

        /// <summary>
        /// Gets or sets the question item view models.
        /// </summary>
        /// <value>The question item view models.</value>
        public ObservableCollection<QuestionItemViewModel> QuestionItemViewModels
        {
            get => _questionItemViewModels;
            set => SetProperty(ref _questionItemViewModels, value);
        }
        public string FilterContentValue
        {
            get => _filterContentValue;
            set
            {
                _filterContentValue = value;
                RaisePropertyChanged(() => FilterContentValue);
            }

        }
        public int FilterAmount
        {
            get => _filterAmount;
            set => SetProperty(ref _filterAmount, value);
        }
        public int NewAmount
        {
            get => _newAmount;
            set => SetProperty(ref _newAmount, value);
        }
        public int ReceivedAmount
        {
            get => _receivedAmount;
            set => SetProperty(ref _receivedAmount, value);
        }
        public int AnsweredAmount
        {
            get => _answeredAmount;
            set => SetProperty(ref _answeredAmount, value);
        }

        #endregion

        #region Service
        protected ISupportService _supportService { set; get; }
        #endregion

        #region Command
        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public MvxCommand FilterCommand => new MvxLockedButtonCommand(OnFilterCommand);
        public MvxCommand RefreshCommand => new MvxCommand(OnRefreshCommand);
        public MvxCommand ScrollToBottomCommand => new MvxCommand(OnScrollToBottomCommand);
        #endregion
        #region Method

        #region Override
        /// <summary>
        /// Clears the filter UI and the stored filter first, so GetData reloads the unfiltered
        /// first page before the badge count is recomputed.
        /// </summary>
        protected override async void OnResetFilterCommand()
        {
            //Reset filter attributes
            ResetFilterData();
            _supportRequestFilter = null;
            await GetData();
            FilterAmount = CountFilterAmount();
            base.OnResetFilterCommand();
        }

        private async void OnFilterCommand()
        {
            // Waits for the filter screen to return its result; a null result makes
            // GetDataWithFilter only zero the badge count.
            var result = (SupportRequestFilter)await NavigationService.Navigate<QuestionFilterViewModel, SupportRequestFilter, object>(null);
            GetDataWithFilter(result);
        }

        private void OnRefreshCommand()
        {
            IsRefreshing = true;
            RefreshData();
        }
        private async void OnScrollToBottomCommand()
        {
            //load 10 records after each scroll
            //if the number of loaded records is not divisible by 10
            //    load more record til the total record is divisible by 10

            // if isOnScrolledBottom==true, exit not to run again until all processing is done
            if (isOnScrolledBottom) return;

            // faq return don't do anything
            if (DataModel.QuestionMessage != null) return;

            // A count that is not a multiple of ten means the last fetch came back short, so no
            // further page is requested.
            if (_questionIndex % 10 != 0) return;
            // The flag is set before the first await so a second scroll event arriving meanwhile
            // returns at the guard.
            isOnScrolledBottom = true;

            UtilityViewModel.Instance.ShowIndicatorWithoutHideKeyboard();
            await _lock.WaitAsync();
            try
            {
                var nextItems = new List<SupportRequest>();
                // When the cached list holds more requests than have been shown, the next page
                // comes from the cache and is topped up from the service; otherwise ten are
                // fetched from the service.
                if (DataModel.SupportRequests != null && DataModel.SupportRequests.Count > _questionIndex)
                {
                    //add new records to list from current records
                    nextItems = DataModel.QuestionsFromIndex(_questionIndex, 10);

                    // Example: with _questionIndex at 10 and a cached slice of 3, the index
                    // becomes 13, remainingCount is 10 - 3 = 7, and after 7 more arrive from the
                    // service the index is 20.
                    _questionIndex += nextItems.Count;

                    // if the total of records is not divisible by 10
                    if (_questionIndex % 10 != 0)
                    {
                        // call more 10-nextItems records
                        var remainingCount = 10 - _questionIndex % 10;
                        // get more remaining
                        var remainingItems = await _supportService.GetSupportsBySupporter(_questionIndex, remainingCount);
                        if (remainingItems != null && remainingItems.Any())
                        {
                            _questionIndex += remainingItems.Count;
                            nextItems.AddRange(remainingItems);
                        }
                    }
                    // put all items into main list
                    foreach (var question in nextItems)
                    {
                        DataModel.SupportRequests?.Add(question);
                    }
                }
                else
                {
                    nextItems = await _supportService.GetSupportsBySupporter(_questionIndex, 10);
                    if (nextItems != null && nextItems.Any())
                    {
                        _questionIndex += nextItems.Count;
                        foreach (var question in nextItems)
                        {
                            DataModel.SupportRequests.Add(question);
                        }
                    }
                }
                // Builds a new collection from the old items plus the new page rather than adding
                // to the existing one, so the setter raises a change for the whole list.
                var newQuestionItems = (nextItems ?? new List<SupportRequest>()).Select(question => new QuestionItemViewModel(question, OnItemClick));
                QuestionItemViewModels = new ObservableCollection<QuestionItemViewModel>((QuestionItemViewModels ?? Enumerable.Empty<QuestionItemViewModel>()).Concat(newQuestionItems));
            }
            finally
            {
                //release, and allow next time to scroll down and call get more items
                isOnScrolledBottom = false;
                // Runs even when the service throws, so scrolling is never left blocked by the
                // flag or the semaphore.
                _lock.Release();
            }

            UtilityViewModel.Instance.HideIndicatorWithoutHideKeyboard();
        }
        #endregion

        #region Public
        private async void GetDataWithFilter(SupportRequestFilter filter)
        {
            if (filter != null)
            {
                // The filter is stored before fetching so a later refresh repeats the same query.
                _supportRequestFilter = filter;
                var result = await _supportService.GetFilteredSupports(filter);
                QuestionItemViewModels?.Clear();
                FilterContentValue = filter.Content;

                // The filtered results replace the list wholesale; a null or missing
                // FilterContentValue is then copied for later comparison.
                QuestionItemViewModels = new ObservableCollection<QuestionItemViewModel>(result.Select(question => new QuestionItemViewModel(question, OnItemClick)));
                _curentFilterContentValue = FilterContentValue;
                // Example: Content "abc", Status not All, Time All and Vote All give a badge count
                // of 2.
                FilterAmount = CountFilterAmount(filter);
            }
            else
            {
                FilterAmount = 0;
            }
        }

        /// <summary>
        /// Counts how many criteria in the filter differ from their default: one each for non-empty
        /// content and for each enum that is not All, so the result ranges from 0 to 4.
        /// </summary>
        private int CountFilterAmount(SupportRequestFilter result)
        {
            int amount = 0;
            if (!string.IsNullOrEmpty(result.Content))
            {
                amount += 1;
            }
            if (result.StatusFilter != FilterStatus.All)
            {
                amount += 1;
            }
            if (result.TimeFilter != FilterTime.All)
            {
                amount += 1;
            }
            if (result.VoteFilter != FilterVote.All)
            {
                amount += 1;
            }
            return amount;
        }
        /// <summary>
        /// On the unfiltered path IsRefreshing is cleared after GetData finishes; GetDataWithFilter
        /// is async void and is not awaited, so on the filtered path the flag is cleared as soon as
        /// that call starts.
        /// </summary>
        protected async void RefreshData()
        {
            isOnScrolledBottom = false;
            if (_supportRequestFilter == null)
            {
                await GetData();
            }
            else
            {
                GetDataWithFilter(_supportRequestFilter);
            }
            IsRefreshing = false;
        }

        private async Task GetData()
        {
            // Clears the stored filter so a later refresh stays on the unfiltered path.
            _supportRequestFilter = null;
            var supports = await _supportService.GetSupportsBySupporter(0, 10);
            // Resets paging: the offset becomes the size of this first page, and the shared
            // DataModel list is replaced by it.
            _questionIndex = supports.Count;
            DataModel.SupportRequests = supports;

            // An empty first page leaves the previously shown items in place.
            if (supports.Count > 0)
            {
                QuestionItemViewModels = new ObservableCollection<QuestionItemViewModel>(supports.Select(
                    question => new QuestionItemViewModel(question, OnItemClick)));
            }
            // Per-status counts fill the tab header badges; a status missing from the service
            // result shows 0.
            var supportsByStatus = await _supportService.CountSupportsBySupportStatus();

            // Example: a result holding only New with Count 4 gives NewAmount 4, ReceivedAmount 0
            // and AnsweredAmount 0.
            NewAmount = supportsByStatus.FirstOrDefault(t => t.Status == SupportStatus.New) != null ? supportsByStatus.FirstOrDefault(t => t.Status == SupportStatus.New).Count : 0;
            ReceivedAmount = supportsByStatus.FirstOrDefault(t => t.Status == SupportStatus.Received) != null ? supportsByStatus.FirstOrDefault(t => t.Status == SupportStatus.Received).Count : 0;
            AnsweredAmount = supportsByStatus.FirstOrDefault(t => t.Status == SupportStatus.Answered) != null ? supportsByStatus.FirstOrDefault(t => t.Status == SupportStatus.Answered).Count : 0;
        }

        /// <summary>
        /// Only messages that carry filter data are applied; the others are ignored.
        /// </summary>
        private void OnQuestionMessage(QuestionMessage questionMessage)
        {
            if (questionMessage.FilterData != null)
            {
                // Cancelling the token stops OnActive's queued load only if that task has not
                // started yet, as Task.Factory.StartNew checks the token before running the
                // delegate.
                _questionCancellation.Cancel();
                _questionCancellation = new CancellationTokenSource();
                FilterContentValue = questionMessage.FilterData.Content;

                // FilterId takes the numeric value of each filter enum, matching the Selected
                // properties and the reset value of 0.
                FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status).FilterId = (int)questionMessage.FilterData.StatusFilter;
                FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time).FilterId = (int)questionMessage.FilterData.TimeFilter;
                FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote).FilterId = (int)questionMessage.FilterData.VoteFilter;

                // FilterValue takes the display text that the message carries for each filter.
                FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status).FilterValue = questionMessage.StatusValue;
                FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time).FilterValue = questionMessage.TimeValue;
                FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote).FilterValue = questionMessage.VoteValue;

                _questionMessage = questionMessage;
            }
        }

        /// <summary>
        /// Records the pending message so that OnActive skips its reload while
        /// DataModel.QuestionMessage is set, and so that UnRegisterEvent keeps it.
        /// </summary>
        private void OnItemClick()
        {
            DataModel.QuestionMessage = _questionMessage;
            _isGoingToDetail = true;
        }

        /// <summary>
        /// Returns every header to "All" with id 0 and clears the message that OnActive checks, so
        /// the next activation reloads the list.
        /// </summary>
        private void ResetFilterData()
        {
            //Reset filter attributes
            isOnScrolledBottom = false;
            FilterAmount = CountFilterAmount();
            DataModel.QuestionMessage = null;
            FilterContentValue = null;
            foreach (var element in FilterItemViewModels)
            {
                element.FilterValue = Strings["All"];
                element.FilterId = 0;
            }
        }

        /// <summary>
        /// Runs each time the screen becomes active, restoring master chrome; the top-level title
        /// and hamburger icon are set only when there is no back stack.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            // hide map trucks icon
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;

            if (!MasterViewModel.Instance.BackObjectList.Any())
            {
                MasterViewModel.Instance.LeftIconType = MenuIcon.Hamburger;
                MasterViewModel.Instance.UpdateTitle("QuestionList", true);
            }
            //If open detail question, not refresh list
            if (DataModel.QuestionMessage == null)
            {
                try
                {
                    // The load runs in the background without being awaited, and IsRefreshing is
                    // cleared in finally even if GetData throws.
                    Task.Factory.StartNew(async () =>
                    {
                        IsRefreshing = true;
                        try
                        {
                            await GetData();
                        }
                        finally
                        {
                            IsRefreshing = false;
                        }
                    }, _questionCancellation.Token);
                }
                catch (AggregateException)
                {
                }
            }
        }

        /// <summary>
        /// Removes the message subscription and, unless leaving for a detail, clears the shared
        /// message so the list reloads on the next activation.
        /// </summary>
        protected override void UnRegisterEvent()
        {
            base.UnRegisterEvent();
            Messenger.Unsubscribe<QuestionMessage>(_questionMessageToken);

            if (!_isGoingToDetail)
            {
                DataModel.QuestionMessage = null;
            }
        }
        #endregion
        #endregion
    }
}
