/*
 * Drives the news screen. It loads the topic list, the warning topic's highlight news, the
 * most-searched keywords and all news titles into the shared DataModel, then builds the main list
 * from at most two headline topics. Keyword search is paged: FindItems restarts at page zero, and
 * LoadMoreResults appends later pages using the keyword stored after a search completes.
 * Suggestions match titles without regard to case or Vietnamese tone marks. Refreshes, including
 * the one triggered by a language change, run one at a time behind a semaphore.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

#endregion

namespace EvbeNex.Core.ViewModels.NewsCore
{
    public class NewsMainViewModel : SearchViewModel
    {
        private readonly INewsService _newsService;
        private string _keyword;

        /// <summary>
        /// Page index the next search request asks for. FindItems resets it to 0 and each non-empty
        /// page increments it, so a first search fetches page 0 and leaves 1, and the next
        /// load-more fetches page 1.
        /// </summary>
        protected int CurrentPage;

        private ObservableCollection<NewsMainItemViewModel> _newsMainItemViewModels;
        private ObservableCollection<NewsItemViewModel> _newsWarningItemViewModels;
        private bool _isRefreshing;
        private bool _hasWarning;
        private List<NewsItemViewModel> _searchResultViewModels;

        /// <summary>
        /// Single-slot semaphore so that two runs of OnRefreshCommand never rebuild the lists at
        /// the same time.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private ICommand _loadDataCommand;

        public ObservableCollection<NewsMainItemViewModel> NewsMainItemViewModels
        {
            get => _newsMainItemViewModels;
            set
            {
                _newsMainItemViewModels = value;
                RaisePropertyChanged(() => NewsMainItemViewModels);
            }
        }

        public ObservableCollection<NewsItemViewModel> NewsWarningItemViewModels
        {
            get => _newsWarningItemViewModels;
            set
            {
                _newsWarningItemViewModels = value;
                // The flag is derived here so it always follows the collection; a null or empty
                // collection gives false.
                HasWarnings = value != null && value.Count > 0;
                RaisePropertyChanged(() => NewsWarningItemViewModels);
            }
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public bool HasWarnings
        {
            get => _hasWarning;
            set
            {
                _hasWarning = value;
                RaisePropertyChanged(() => HasWarnings);
            }
        }

        public List<NewsItemViewModel> SearchResultViewModels
        {
            get => _searchResultViewModels;
            set
            {
                // The results panel is shown on any assignment, including null, so a search with
                // no hits still switches to the results view.
                SetProperty(ref _searchResultViewModels, value);
                IsSearchResultsShown = true;
            }
        }

        /// <summary>
        /// The command is created lazily on first access and reused afterwards.
        /// </summary>
        public ICommand LoadDataCommand => _loadDataCommand ?? (_loadDataCommand = new MvxCommand(LoadData));

        private ICommand _refreshCommand;

        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommand));

        public NewsMainViewModel(INewsService newsService, IAccountService accountService) : base(accountService) { _newsService = newsService; }

        /// <summary>
        /// LoadNewsData is async void, so ClearShowModelActions runs as soon as the first await
        /// yields, not after the news has finished loading.
        /// </summary>
        private void LoadData()
        {
            LoadNewsData();
            ClearShowModelActions();
        }

        /// <summary>
        /// The topics must be loaded first because LoadRemainNews reads the DataModel.NewsTopics
        /// that LoadAllTopicsAndWarning sets.
        /// </summary>
        private async void LoadNewsData()
        {
            MasterViewModel.Instance.ShowIndicator(null);
            await LoadAllTopicsAndWarning();
            await LoadRemainNews();
            MasterViewModel.Instance.HideIndicator();
        }

        private async Task LoadAllTopicsAndWarning()
        {
            // A null topic list becomes empty so the filtering below cannot fail. Any language
            // other than English uses the Vietnamese warning topic id.
            var topics = await _newsService.GetAllTopicByLanguage(EnumHelper.GetDisplayValue(DataModel.Language)) ?? new List<NewsTopic>();
            var warningTopicId = DataModel.Language == LanguageType.English
                                            ? DbConstants.WARNING_TOPIC_ID_EN
                                            : DbConstants.WARNING_TOPIC_ID_VN;
            // The warning topic is taken out of the ordinary topics. If no topic has that id, it
            // stays null and no highlight news is fetched.
            DataModel.WarningTopic = topics.FirstOrDefault(x => x.Id == warningTopicId);
            DataModel.NewsTopics = topics.Where(x => x.Id != warningTopicId).ToList();
            DataModel.MostSearchedNews = await _newsService.GetMostSearched(DataModel.Language);
            DataModel.AllNewsTitles = await _newsService.GetAllNewsTitles(DataModel.Language);
            MostSearchedViewModels = DataModel.MostSearchedNews?.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            if (DataModel.WarningTopic != null)
            {
                DataModel.WarningTopic.News = await _newsService.GetHighLightNewsByLanguage(EnumHelper.GetDisplayValue(DataModel.Language));
                if (DataModel.WarningTopic.News != null)
                {
                    // The collection is replaced only when highlight news came back, so a null
                    // response keeps the previous warnings on screen.
                    NewsWarningItemViewModels = new ObservableCollection<NewsItemViewModel>(DataModel.WarningTopic.News.Select(news => new NewsItemViewModel(news)));
                }
            }
        }

        private async Task LoadRemainNews()
        {
            // A fresh collection on every call makes a refresh rebuild the list from empty.
            // Bindings switch to it through the property change.
            NewsMainItemViewModels = new ObservableCollection<NewsMainItemViewModel>();
            if (DataModel.NewsTopics == null)
            {
                return;
            }
            // This may shrink NewsTopics to the two headline topics before their news is fetched.
            RearrangeNews();

            foreach (var newsTopic in DataModel.NewsTopics)
            {
                // Topics are fetched one after another, and each topic's news is awaited before
                // the next request starts.
                newsTopic.News = await _newsService.GetNewsByTopic(newsTopic.Id, 0, 5);
                if (newsTopic.News?.Count() > 0)
                {
                    // Items are added on the main thread because the collection is bound to the
                    // UI. Topics whose news is null or empty are skipped.
                    await AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            NewsMainItemViewModels.Add(new NewsMainItemViewModel(_newsService, newsTopic));
                        });
                }
            }
        }

        private void RearrangeNews()
        {
            // With fewer than two topics the list is left unchanged, even when it holds no
            // headline topic.
            if (DataModel.NewsTopics == null || DataModel.NewsTopics.Count < 2)
            {
                return;
            }
            // Slot 0 holds the EVBENEX topic and slot 1 the market topic for the current language;
            // every other topic is dropped. For example, [other, market, evbenex] becomes
            // [evbenex, market], and [other, market] becomes [market].
            var headNews = new NewsTopic[2];

            if (DataModel.Language == LanguageType.Vietnamese)
            {
                foreach (var newsTopic in DataModel.NewsTopics)
                {
                    if (newsTopic.Id == DbConstants.EVBENEX_TOPIC_ID_VN)
                    {
                        headNews[0] = newsTopic;
                    }

                    if (newsTopic.Id == DbConstants.MARKET_TOPIC_ID_VN)
                    {
                        headNews[1] = newsTopic;
                    }
                }
            }
            else if (DataModel.Language == LanguageType.English)
            {
                foreach (var newsTopic in DataModel.NewsTopics)
                {
                    if (newsTopic.Id == DbConstants.EVBENEX_TOPIC_ID_EN)
                    {
                        headNews[0] = newsTopic;
                    }

                    if (newsTopic.Id == DbConstants.MARKET_TOPIC_ID_EN)
                    {
                        headNews[1] = newsTopic;
                    }
                }
            }
            // Null slots are removed, so when neither id matches, or the language is neither
            // Vietnamese nor English, the result is an empty list.
            DataModel.NewsTopics = headNews.Where(x => x != null).ToList();
        }

        #region Command

        private async void OnRefreshCommand()
        {
            // A second trigger waits for the running refresh instead of being skipped, so it
            // reloads afterwards.
            await _lock.WaitAsync();
            try
            {
                IsRefreshing = true;
                await LoadAllTopicsAndWarning();
                await LoadRemainNews();
                IsRefreshing = false;
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                // Released in finally so a failed load cannot block later refreshes. Exceptions
                // are swallowed because an async void method has no caller to report them to.
                _lock.Release();
                IsRefreshing = false;
            }
        }

        #endregion

        public override void OnActive()
        {
            base.OnActive();
            IsShowAdvanceSearch = false;
            // Both lists are rebuilt from stored data each time the screen becomes active. An
            // empty history is replaced by the no-data placeholder items.
            MostSearchedViewModels = DataModel.MostSearchedNews?.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            SearchHistoryViewModels = AppDataLoader.AppData.RecentNewsSearches.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            if (SearchHistoryViewModels == null || SearchHistoryViewModels.Count == 0)
            {
                SearchHistoryViewModels = SearchHistoryNoDataViewModels;
            }

            MasterViewModel.Instance.SearchHint = Strings[@"SearchNewsHint"];
        }

        protected override async Task FindItems(string keyword)
        {
            // Searches arriving while another menu section is active are ignored.
            if (MasterViewModel.Instance.MenuItemViewModels.FirstOrDefault(k => k.IsActive).MenuType !=
                MenuType.News)
            {
                return;
            }
            // A new search restarts paging from page zero.
            CurrentPage = 0;
            var result = await _newsService.Search(keyword, CurrentPage, DataModel.Language);
            // The local most-searched list only grows to four distinct keywords. With three
            // entries, a new keyword makes four, and later keywords are not added.
            if (DataModel.MostSearchedNews != null && DataModel.MostSearchedNews.Count < 4 && !DataModel.MostSearchedNews.Contains(keyword))
            {
                DataModel.MostSearchedNews.Add(keyword);
                MostSearchedViewModels = DataModel.MostSearchedNews?.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            }

            // The history is updated before the view models are rebuilt from it, so the new
            // keyword appears immediately.
            AppDataLoader.UpdateHistorySearch(keyword, SearchType.News);
            SearchHistoryViewModels = AppDataLoader.AppData.RecentNewsSearches.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            if (SearchHistoryViewModels == null || SearchHistoryViewModels.Count == 0)
            {
                SearchHistoryViewModels = SearchHistoryNoDataViewModels;
            }

            if (result != null && result.Any())
            {
                SearchResultViewModels = result.Select(k => new NewsItemViewModel(k)).ToList();
                CurrentPage++;
            }
            else
            {
                // No hits sets null, which the setter still turns into a shown results panel.
                SearchResultViewModels = null;
            }
        }

        protected async Task FindNextItems(string keyword)
        {

            var result = await _newsService.Search(keyword, CurrentPage, DataModel.Language);
            if (result != null && result.Any())
            {
                // A new list is built so SetProperty sees a different reference and raises a
                // change notification. An empty page leaves CurrentPage unchanged, so the next
                // call asks for the same page again.
                SearchResultViewModels = new List<NewsItemViewModel>(SearchResultViewModels.Concat(result.Select(k => new NewsItemViewModel(k)).ToList()));
                CurrentPage++;
            }
        }

        protected override void ShowMainView(MenuItemClickMessage obj)
        {
            base.ShowMainView(obj);
            IsSearchHelperShown = false;
            IsSearchResultsShown = false;
        }

        protected override void OnBackMessage(BackMessage message)
        {
            base.OnBackMessage(message);
            if (message.MenuType == MenuType.News && IsSearchResultsShown)
            {
                IsSearchHelperShown = true;
            }
        }

        protected override void GetSuggestions(string keyword)
        {
            // Both the title and the keyword are lowercased and stripped of Vietnamese tones
            // before the substring test, so the match ignores case and tone marks.
            var tmp = DataModel.AllNewsTitles?.Where(k => k.ToLower().ToVietnameseNoTones().Contains(keyword.ToLower().ToVietnameseNoTones())).ToList();
            IsSearchSuggestionShown = tmp?.Any() == true;
            // Showing suggestions hides the results panel so the two do not overlap.
            if (IsSearchSuggestionShown)
            {
                IsSearchResultsShown = false;
            }
            SearchSuggestionsViewModels = tmp?.Select(k => new SearchHistoryItemViewModel(k)).ToList();
        }

        protected override void OnLanguageChanged(object sender, EventArgs e)
        {
            base.OnLanguageChanged(sender, e);
            // A language change reloads everything through the locked refresh path.
            OnRefreshCommand();
        }

        protected override void SearchItems(TriggerSearchMessage message)
        {
            // The search runs off the calling thread. _keyword is stored only after FindItems
            // finishes, so a load-more issued before then pages through the previous keyword.
            Task.Run(async () =>
            {
                MasterViewModel.Instance.IsIndicatorShown = true;
                await FindItems(message.Keyword);
                MasterViewModel.Instance.IsIndicatorShown = false;
                IsSearchHelperShown = true;
                IsSearchResultsShown = true;
                _keyword = message.Keyword;
            });
        }

        protected override void LoadMoreResults()
        {
            // Runs in the background without awaiting, so results arrive later through the
            // SearchResultViewModels setter.
            Task.Run(async () => { await FindNextItems(_keyword); });
        }
    }
}
