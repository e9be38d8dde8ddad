/*
 * Shows the tutorials of one topic, loaded in fixed-size pages. Prepare looks the topic up in
 * DataModel, shows its cached first page, and fetches the rest of that page in the background if
 * it is short. Scrolling to the bottom takes the next page from the topic's cached guidances first
 * and asks TutorialService for whatever is missing. Fetched items are added to the topic.
 * LoadedCount counts the shown items and is passed to every fetch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Support
{
    public class TutorialListViewModel : BaseTutorialListWithFilterViewModel
    {
        private GuidanceTopic _guidanceTopic;
        public MvxCommand FavoriteCommand { get; private set; }

        /// <summary>
        /// Lets only one scroll load run at a time, so two overlapping loads cannot read the same
        /// LoadedCount and fetch the same page.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        public TutorialListViewModel(ITutorialService tutorialService) : base(tutorialService)
        {
        }

        public override void Prepare(GuidanceTopic guidanceTopic)
        {
            // The topic is looked up again by id in DataModel, and that instance receives the
            // guidances added here.
            _guidanceTopic = DataModel.GetGuidanceTopicById(guidanceTopic.Id);
            DataModel.SelectedTutorialTopicId = guidanceTopic.Id;

            LoadTutorialsLocal();

            // Fills only the missing part of the first page: with a page size of 10 and 4 cached
            // items, GetByTopic is called with 4 and 6.
            if (LoadedCount < ConstVariables.NumberOfTutorialItemsPerLoad)
            {
                // Not awaited, so InitValues runs before the fetch finishes. Any exception is
                // swallowed, and the list keeps the cached items.
                Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var loadMore = await TutorialService.GetByTopic(guidanceTopic.Id, LoadedCount, ConstVariables.NumberOfTutorialItemsPerLoad - LoadedCount);
                        if (loadMore != null)
                        {
                            _guidanceTopic?.AddGuidance(loadMore);
                            LoadedCount += loadMore.Count;
                            var newSource = new ObservableCollection<TutorialItemViewModel>(loadMore.Select(t => new TutorialItemViewModel(t, GoToDetail)));
                            if (newSource.Count > 0)
                            {
                                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(TutorialItemViewModels.Concat(newSource));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //ignored
                    }
                });
            }
            InitValues();
        }

        private void InitValues()
        {
            // Title is the Topic label, a colon and the topic name, both uppercased, and is also
            // stored in OldTopicName and SavedTopicTitle.
            OldTopicName = Topic = Strings["Topic"].ToUpper() + ": " + _guidanceTopic?.Name.ToUpper();
            SavedTopicTitle= Topic;
            // Resets the shared filter to this topic without favorites-only, then recounts the
            // active filters.
            DataModel.TutorialFilter = new GuidanceFilter
            {
                TopicId = _guidanceTopic.Id,
                OnlyFavourited = false
            };
            FilterAmount = CountFilterAmount();
        }

        void LoadTutorialsLocal()
        {
            if (_guidanceTopic != null && _guidanceTopic.Guidances != null && _guidanceTopic.Guidances.Count > 0)
            {
                var items = _guidanceTopic.GuidanceFromIndex(0,ConstVariables.NumberOfTutorialItemsPerLoad);
                LoadedCount = items.Count;
                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(items.Select(t => new TutorialItemViewModel(t, GoToDetail)));
            }
        }

        /// <summary>
        /// Reloads the first page from the service, replaces the topic's cached guidances with it,
        /// and resets the title and filter.
        /// </summary>
        protected override async void RefreshTutorialList()
        {
            var newItems = await TutorialService.GetByTopic(_guidanceTopic.Id, 0, ConstVariables.NumberOfTutorialItemsPerLoad);
            _guidanceTopic.Guidances.Clear();
            _guidanceTopic.AddGuidance(newItems);
            LoadedCount = newItems.Count;
            TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(new ObservableCollection<TutorialItemViewModel>(newItems.Select(t => new TutorialItemViewModel(t, GoToDetail))));
            InitValues();
        }

        protected override async void OnScrollToBottomCommand()
        {
            // No paging while a filter is set.
            if (TutorialFilter != null)
                return;

            await _lock.WaitAsync();
            try
            {
                // A LoadedCount that is not a whole number of pages means the last load came back
                // short, so there is nothing more to fetch.
                if (LoadedCount % ConstVariables.NumberOfTutorialItemsPerLoad != 0) 
                    return;

                var nextItems = new List<Guidance>();
                if (_guidanceTopic.Guidances != null &&
                   _guidanceTopic.Guidances.Count > LoadedCount)
                {
                    // With a page size of 10: LoadedCount 10 and 15 cached items give 5 cached
                    // items, so cachedCount is 15 and round is 5. GetByTopic is then called with
                    // 15 and 5, and if all 5 arrive, LoadedCount becomes 20.
                    nextItems = _guidanceTopic.GuidanceFromIndex(LoadedCount, ConstVariables.NumberOfTutorialItemsPerLoad);

                    var cachedCount = LoadedCount + nextItems.Count;
                    if (cachedCount % ConstVariables.NumberOfTutorialItemsPerLoad != 0)
                    {
                        var round = ConstVariables.NumberOfTutorialItemsPerLoad - (cachedCount % ConstVariables.NumberOfTutorialItemsPerLoad);
                        var roundItems = await TutorialService.GetByTopic(_guidanceTopic.Id, cachedCount, round);
                        if (roundItems != null && roundItems.Any())
                        {
                            _guidanceTopic.AddGuidance(roundItems);
                            nextItems.AddRange(roundItems);
                        }
                    }
                    LoadedCount += nextItems.Count;
                }
                else
                {
                    // Nothing is cached beyond what is shown, so a full page is requested after
                    // LoadedCount.
                    nextItems = await TutorialService.GetByTopic(_guidanceTopic.Id, LoadedCount, ConstVariables.NumberOfTutorialItemsPerLoad);
                    _guidanceTopic.AddGuidance(nextItems);
                    LoadedCount += nextItems.Count;
                }

                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(TutorialItemViewModels.Concat(
                        new ObservableCollection<TutorialItemViewModel>(nextItems.Select(t => new TutorialItemViewModel(t, GoToDetail))))
                    );
            }
            finally
            {
                _lock.Release();
            }
        }

        protected void GoToDetail()
        {

        }

        public override void OnActive()
        {
            base.OnActive();
            DataModel.SelectedTutorialTopicId = _guidanceTopic.Id;
            // Returning to this screen sets the shared topic selection and filter back to this
            // topic, keeping this list's own filter if it has one.
            DataModel.TutorialFilter = TutorialFilter ?? new GuidanceFilter { TopicId = _guidanceTopic.Id };
            // Title is updated only when the back stack holds exactly one entry.
            if (MasterViewModel.Instance.BackObjectList.Any() &&
                MasterViewModel.Instance.BackObjectList.Count == 1)
            {
                MasterViewModel.Instance.UpdateTitle("Tutorial", true);
            }
        }

        protected override void InitCommand()
        {
            base.InitCommand();
            FavoriteCommand = new MvxCommand(OnFavoriteCommand);
        }

        private void OnFavoriteCommand()
        {
            // A user whose phone number or username equals the fixed values compared here gets a
            // login message and is not navigated.
            if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
            {
                MasterViewModel.Instance.ShowMessage(Strings["LoginRequired"]);
                return;
            }
            // Clears the selected topic so the favorites screen is not tied to this topic.
            DataModel.SelectedTutorialTopicId = Guid.Empty;
            NavigationService.Navigate<TutorialFavoriteListViewModel>();
        }
    }
}
