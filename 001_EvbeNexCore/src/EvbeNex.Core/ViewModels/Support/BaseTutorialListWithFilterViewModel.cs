/*
 * Adds filtering and favourite tracking to the tutorial list. The constructor subscribes to
 * favourite-change and filter messages and starts a background load of the favourites count. A
 * filter message sets Topic, records the filter, recounts the active criteria and asynchronously
 * replaces TutorialItemViewModels with the service's Filter result, also storing it in
 * DataModel.FilterredTutorials. Refresh reuses that filter when one is set, and otherwise restores
 * a saved topic title and calls the RefreshTutorialList hook. A topic/period filter menu builds
 * option lists from DataModel.GuidanceTopics or the FilterTime values, marking the current choice
 * by its identity string.
 */
using System;
using System.Threading.Tasks;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Support
{
    public class BaseTutorialListWithFilterViewModel : BaseTutorialListViewModel
    {
        #region protected

        /// <summary>
        /// Assigned in the constructor, after the base constructor has already run InitCommand, so
        /// command setup cannot use it.
        /// </summary>
        protected readonly ITutorialService TutorialService;

        #endregion

        #region Fields

        /// <summary>
        /// Tokens are kept in fields because the MvvmCross messenger drops a subscription once its
        /// token is garbage collected.
        /// </summary>
        private MvxSubscriptionToken _changeFavoriteMessageToken;
        private MvxSubscriptionToken _filterMessageToken;

        private int _filterAmount;
        private string _topic;
        /// <summary>
        /// Passed as the navigation parameter when opening TutorialFilterViewModel.
        /// </summary>
        public string OldTopicName;

        private int _favouriteAmount;

        private string _filterredTitle;
        private bool _isFilterFavorite;
        private List<FilterItemTutorialViewModel> _filterItemViewModels;
        private List<FilterOptionTutorialItemViewModel> _filterOptionItemViewModels;
        private TutorialFilterType _selectedFilterItemType;

        #endregion

        #region properties

        public int FilterAmount
        {
            get { return _filterAmount; }
            set { this.SetProperty(ref this._filterAmount, value); }
        }

        public string Topic
        {
            get { return _topic; }
            set
            {
                _topic = value;
                RaisePropertyChanged(() => Topic);
            }
        }

        public int FavouriteAmount
        {
            get => this._favouriteAmount;
            set => this.SetProperty(ref this._favouriteAmount, value);
        }

        /// <summary>
        /// Last filter given to DoFilter; when non-null, refresh reloads through it instead of
        /// RefreshTutorialList.
        /// </summary>
        protected GuidanceFilter TutorialFilter;
        /// <summary>
        /// Copied back into Topic on refresh when no filter is set and the title is not empty.
        /// </summary>
        protected string SavedTopicTitle;

        #endregion

        #region Commands

        public MvxCommand FilterCommand { get; private set; }
        public MvxCommand FilterFavoriteCommand { get; private set; }

        #endregion

        #region Constructor 

        public BaseTutorialListWithFilterViewModel(ITutorialService tutorialService)
        {
            _changeFavoriteMessageToken = Messenger.Subscribe<ChangeTutorialFavoriteMessage>(OnChangeFavoriteMessage);
            TutorialService = tutorialService;
            _filterMessageToken = Messenger.Subscribe<TutorialFilterMessage>(OnFilterMessageReceived);
            // Not awaited: the favourites count arrives after construction finishes.
            GetData();
        }

        #endregion

        #region Event Handle

        private void OnFilterMessageReceived(TutorialFilterMessage message)
        {
            // A message without a filter leaves topic, filter and list unchanged.
            if (message.Filter == null)
            {
                return;
            }

            Topic = message.Filter.TitleText;

            DoFilter(message.Filter);
            // Set after DoFilter, so this property changes only once the load has already been
            // started.
            GuidanceFilter = message.Filter;
        }

        #endregion

        #region Private

        /// <summary>
        /// The count is taken from DataModel.TutorialFilter, not from the filter passed in.
        /// </summary>
        protected void DoFilter(GuidanceFilter filter)
        {
            TutorialFilter = filter;
            FilterAmount = CountFilterAmount();
            LoadFilterTutorials();
        }

        /// <summary>
        /// async void: the method returns to its caller at the await, so callers continue before
        /// the list is replaced.
        /// </summary>
        protected async void LoadFilterTutorials()
        {
            var tutorials = await TutorialService.Filter(TutorialFilter);
            // A null result keeps both the current list and DataModel.FilterredTutorials.
            if (tutorials != null)
            {
                // A new collection replaces the whole list, so the view sees one property change
                // rather than per-item changes.
                TutorialItemViewModels =
                    new ObservableCollection<TutorialItemViewModel>(tutorials.Select(t =>
                        new TutorialItemViewModel(t)));
                DataModel.FilterredTutorials = tutorials;
            }
        }

        /// <summary>
        /// Counts active criteria, each bool becoming 0 or 1. With a DataModel filter of title
        /// "abc", a non-empty topic, period All and no favourites-only flag the result is 1+1+0+0 =
        /// 2, in the range 0 to 4; without one, only the selected topic and IsFilterFavorite count,
        /// giving 0 to 2.
        /// </summary>
        protected int CountFilterAmount()
        {
            var filter = DataModel.TutorialFilter;
            if (filter != null)
            {
                return (Convert.ToInt32(!string.IsNullOrEmpty(filter.Title))) +
                       (Convert.ToInt32(filter.TopicId != Guid.Empty)) +
                       (Convert.ToInt32(filter.Period != FilterTime.All)) +
                       (Convert.ToInt32(filter.OnlyFavourited));
            }

            return (Convert.ToInt32(DataModel.SelectedTutorialTopicId != Guid.Empty)) +
                   (Convert.ToInt32(IsFilterFavorite));
        }

        protected override void UnRegisterEvent()
        {
            base.UnRegisterEvent();
        }

        #endregion

        #region Override

        protected override void InitCommand()
        {
            base.InitCommand();
            // Base commands are created first so refresh and scroll-to-bottom stay bound.
            FilterCommand = new MvxCommand(OnFilterCommand);
            FilterFavoriteCommand = new MvxCommand(OnFilterFavoriteCommand);
        }

        #endregion

        #region Filter Menu

        private void InitFilter()
        {
            // Menu items for topic and period; each reports its own type back to OnFilterSelected
            // when chosen.
            FilterItemViewModels = new List<FilterItemTutorialViewModel>()
            {
                new FilterItemTutorialViewModel(OnFilterSelected,
                    TutorialFilterType.Topic),
                new FilterItemTutorialViewModel(OnFilterSelected,
                    TutorialFilterType.Period),
            };
        }

        protected void CountFavorite()
        {
            // Reflects DataModel.FavouriteTutorials, which GetData fills.
            FavouriteAmount = DataModel.FavouriteTutorials.Count;
        }

        protected void OnFilterFavoriteCommand()
        {
            // Only flips the flag; no reload is started here.
            IsFilterFavorite = !IsFilterFavorite;
        }

        private void OnFilterCommand()
        {
            NavigationService.Navigate<TutorialFilterViewModel, string>(OldTopicName);
        }

        private void OnChangeFavoriteMessage(ChangeTutorialFavoriteMessage changeFavoriteMessage)
        {
            // Recounts first, then updates the first item in the current list whose tutorial id
            // matches; tutorials not shown are skipped.
            CountFavorite();
            var tutorialViewModel =
                TutorialItemViewModels.Where(x => x.Tutorial.Id == changeFavoriteMessage.ItemId).FirstOrDefault();
            if (tutorialViewModel != null)
                tutorialViewModel.IsFavorite = changeFavoriteMessage.IsFavorite;
        }

        protected override void OnRefreshCommand()
        {
            IsRefreshing = true;
            if (TutorialFilter != null)
            {
                LoadFilterTutorials();
            }
            else
            {
                if (!string.IsNullOrEmpty(SavedTopicTitle))
                {
                    Topic = SavedTopicTitle;
                }

                RefreshTutorialList();
            }

            IsRefreshing = false;
        }

        private void GetData()
        {
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Fetched only while DataModel.FavouriteTutorials is null; later instances
                    // reuse the stored list. A failing fetch leaves FavouriteAmount unchanged.
                    if (DataModel.FavouriteTutorials == null)
                    {
                        DataModel.FavouriteTutorials = await TutorialService.GetAllFavorite();
                    }
                    FavouriteAmount = DataModel.FavouriteTutorials.Count;
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Reads the topic menu item's identity string: missing item or empty string gives
        /// Guid.Empty, otherwise the text must parse as a Guid.
        /// </summary>
        private Guid _selectedTopicId => !string.IsNullOrEmpty(FilterItemViewModels
            .FirstOrDefault(i => i.FilterItemType == TutorialFilterType.Topic)?.FilterIdentityString)
            ? Guid.Parse(FilterItemViewModels.FirstOrDefault(i => i.FilterItemType == TutorialFilterType.Topic)
                .FilterIdentityString)
            : Guid.Empty;
        /// <summary>
        /// The period item's identity string holds the integer enum value, so "2" becomes
        /// (FilterTime)2 and an empty string becomes FilterTime.All; this item must exist.
        /// </summary>
        public FilterTime _selectedPeriod => !string.IsNullOrEmpty(FilterItemViewModels.FirstOrDefault(i => i.FilterItemType == TutorialFilterType.Period).FilterIdentityString)
                ? (FilterTime)Convert.ToInt16(FilterItemViewModels.FirstOrDefault(i => i.FilterItemType == TutorialFilterType.Period)
                    .FilterIdentityString)
                : FilterTime.All;
        public string FilterredTitle
        {
            get { return _filterredTitle; }
            set
            {
                // Empty input is stored as null, so readers only need a null check.
                if (string.IsNullOrEmpty(value))
                {
                    _filterredTitle = null;
                }
                else _filterredTitle = value;
                RaisePropertyChanged(() => FilterredTitle);
            }
        }

        public bool IsFilterFavorite
        {
            get => _isFilterFavorite;
            set
            {
                _isFilterFavorite = value;
                RaisePropertyChanged(() => IsFilterFavorite);
            }
        }

        public List<FilterItemTutorialViewModel> FilterItemViewModels
        {
            get => _filterItemViewModels;
            set
            {
                _filterItemViewModels = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }

        protected List<FilterItemTutorialViewModel> FilterItemViewModelsLastState;

        public List<FilterOptionTutorialItemViewModel> FilterOptionItemViewModels
        {
            get => _filterOptionItemViewModels;
            set
            {
                _filterOptionItemViewModels = value;
                RaisePropertyChanged(() => FilterOptionItemViewModels);
            }
        }


        /// <summary>
        /// Called by refresh when no filter is set; subclasses supply the reload.
        /// </summary>
        protected virtual void RefreshTutorialList()
        {
        }


        /// <summary>
        /// Records which menu item was opened and rebuilds FilterOptionItemViewModels with the
        /// current choice passed to every option.
        /// </summary>
        private void OnFilterSelected(TutorialFilterType filterItemType)
        {
            _selectedFilterItemType = filterItemType;
            var emptyOption = new FilterOptionTutorialItemViewModel("All", string.Empty,
                string.Empty);
            var selectedIdentity = "";
            List<FilterOptionTutorialItemViewModel> list = new List<FilterOptionTutorialItemViewModel>();

            switch (filterItemType)
            {
                case TutorialFilterType.Topic:
                    // Guid.Empty maps to an empty string so the "All" option, whose identity is
                    // empty, is the one marked selected.
                    selectedIdentity = _selectedTopicId != Guid.Empty ? _selectedTopicId.ToString() : "";
                    // Topics are listed by name, each keyed by its Id text, and "All" is put at
                    // the top.
                    list = new List<FilterOptionTutorialItemViewModel>(DataModel.GuidanceTopics
                        .OrderBy(t => t.Name).Select(t =>
                            new FilterOptionTutorialItemViewModel(t.Name, t.Id.ToString(), selectedIdentity)));
                    list.Insert(0, emptyOption);

                    break;
                case TutorialFilterType.Period:
                    selectedIdentity = ((int)_selectedPeriod).ToString();
                    list = new List<FilterOptionTutorialItemViewModel>();
                    // One option per FilterTime value, in ascending value order, keyed by its
                    // integer text, matching how _selectedPeriod parses it.
                    var periods = Enum.GetValues(typeof(FilterTime));
                    foreach (FilterTime timeFilter in periods)
                    {
                        list.Add(new FilterOptionTutorialItemViewModel(timeFilter.ToString(),
                            ((int)timeFilter).ToString(), selectedIdentity));
                    }

                    break;
            }

            // Any other filter type leaves an empty option list.
            FilterOptionItemViewModels = list;
        }

        #region Params and Filterredate
        public GuidanceFilter  GuidanceFilter { get; set; }
        /// <summary>
        /// Copies a filter into the menu state; both menu items must exist, as InitFilter builds
        /// them. A TopicId of Guid.Empty is written as its all-zero Guid text, which
        /// _selectedTopicId parses back to Guid.Empty, and its label falls back to "All" when no
        /// topic matches.
        /// </summary>
        private void RestoreFilterState(GuidanceFilter filter)
        {
            FilterredTitle = filter.Title;
            IsFilterFavorite = filter.OnlyFavourited;
            FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == TutorialFilterType.Period)
                .FilterIdentityString = ((int)filter.Period).ToString();
            FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == TutorialFilterType.Period).FilterValue =
                filter.Period.ToString();
            FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == TutorialFilterType.Topic)
                .FilterIdentityString = filter.TopicId.ToString();
            FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == TutorialFilterType.Topic).FilterValue =
                DataModel.GuidanceTopics.FirstOrDefault(t => t.Id == filter.TopicId)?.Name ?? "All";
        }
        #endregion
        #endregion
    }
}
