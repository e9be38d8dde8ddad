/*
 * Shows the tutorials for one tag as a paged list, with pages of NumberOfTutorialItemsPerLoad
 * items. Prepare sets the tag and builds the first page from DataModel.GuidancesByTag when that
 * cache belongs to the same tag and holds a full page; otherwise it fetches the page remotely and
 * replaces the cache. Refresh always refetches the first page and resets the cache. Scrolling to
 * the bottom appends the next page, drawing from the cache first and fetching only the shortfall,
 * and is serialized by a semaphore. LoadedCount records how many items are shown and decides
 * whether more can exist.
 */
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using EvbeNex.Core.Constants;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace EvbeNex.Core.ViewModels.Support
{
    public class TutorialTagListViewModel : BaseTutorialListViewModel
    {
        /// <summary>
        /// Allows one scroll-to-bottom load at a time, so two quick scroll events can't both read
        /// the same LoadedCount and append the same page twice.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private ITutorialService _tutorialService;

        private string _tag;
        public string Tag
        {
            get => _tag;
            set
            {
                _tag = value;
                RaisePropertyChanged(() => Tag);
            }
        }

        public TutorialTagListViewModel(ITutorialService tutorialService)
        {
            _tutorialService = tutorialService;
            MasterViewModel.Instance.UpdateTitle(LocalizeKey.TutorialsByTag);
        }

        public override void Prepare(GuidanceTopic parameter)
        {
            // Tag must be set before loading, because both the cache match and the remote query
            // use it.
            Tag = parameter.Name;
            InitTutorials();
        }

        private async void InitTutorials()
        {
            List<Guidance> tutorials = LoadTutorialLocals();
            // Any cache hit with fewer items than a page counts as too little, so the page is
            // refetched. An empty list from a miss always lands here.
            if (tutorials.Count < ConstVariables.NumberOfTutorialItemsPerLoad)
            {
                tutorials = await LoadTutorialRemote(0, ConstVariables.NumberOfTutorialItemsPerLoad);
                DataModel.GuidancesByTag = new GuidancesByTag(Tag);
                DataModel.GuidancesByTag.AddGuidance(tutorials);
            }

            if (tutorials != null)
            {
                LoadedCount = tutorials.Count;
                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(tutorials.Select(t => new TutorialItemViewModel(t)));
            }
        }

        private List<Guidance> LoadTutorialLocals()
        {
            if (DataModel.GuidancesByTag != null && DataModel.GuidancesByTag.Tag != null
                && DataModel.GuidancesByTag.Tag.Equals(Tag)
                && DataModel.GuidancesByTag.Guidances != null
                && DataModel.GuidancesByTag.Guidances.Count > 0)
            {
                // Used only when the cache was built for this exact tag and is non-empty.
                return DataModel.GuidancesByTag.GetRange(0, ConstVariables.NumberOfTutorialItemsPerLoad);
            }

            return new List<Guidance>();
        }

        private async Task<List<Guidance>> LoadTutorialRemote(int startIndex, int count)
        {
            return await _tutorialService.GetTutorialsByTag(Tag, startIndex, count);
        }

        protected override async void OnRefreshCommand()
        {
            IsRefreshing = true;
            await RefreshTutorialList();
            IsRefreshing = false;
        }

        private async Task RefreshTutorialList()
        {
            // Always goes to the service. The cache is rebuilt with just this first page, dropping
            // any later pages it held. A null result leaves both the list and the cache unchanged.
            var tutorials = await LoadTutorialRemote(0, ConstVariables.NumberOfTutorialItemsPerLoad);
            if (tutorials != null)
            {
                DataModel.GuidancesByTag = new GuidancesByTag(Tag);
                DataModel.GuidancesByTag.AddGuidance(tutorials);

                LoadedCount = tutorials.Count;
                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(
                    tutorials.Select(t => new TutorialItemViewModel(t)));
            }
        }

        protected override async void OnScrollToBottomCommand()
        {
            await _lock.WaitAsync();
            try
            {
                // A count that isn't a whole number of pages means the last load came back short,
                // so the list has ended. A count of 0 passes this check.
                if (LoadedCount % ConstVariables.NumberOfTutorialItemsPerLoad != 0)
                {
                    return;
                }

                var nextItems = new List<Guidance>();
                if (DataModel.GuidancesByTag != null
                    && DataModel.GuidancesByTag.Guidances != null
                    && DataModel.GuidancesByTag.Guidances.Count > LoadedCount)
                {
                    //Get from DataModel first
                    nextItems = DataModel.GuidancesByTag.GetRange(LoadedCount, ConstVariables.NumberOfTutorialItemsPerLoad);

                    //Get from remote for the remaining if need
                    var cachedCount = LoadedCount + nextItems.Count;
                    // Example with a page size of 10: LoadedCount 10 and 4 cached items give
                    // cachedCount 14, which isn't a multiple of 10. So loadCount = 10 − 4 = 6
                    // items are fetched from index 14, completing the page.
                    if (cachedCount % ConstVariables.NumberOfTutorialItemsPerLoad != 0)
                    {
                        int loadCount = ConstVariables.NumberOfTutorialItemsPerLoad - cachedCount % ConstVariables.NumberOfTutorialItemsPerLoad;
                        var guidances = await _tutorialService.GetTutorialsByTag(Tag, cachedCount, loadCount);
                        if (guidances != null && guidances.Any())
                        {
                            // Remote items are appended to the cache too, so a later scroll can
                            // serve them locally.
                            DataModel.GuidancesByTag.AddGuidance(guidances);
                            nextItems.AddRange(guidances);
                        }
                    }

                    LoadedCount += nextItems.Count;
                }
                else
                {
                    // The cache has nothing beyond LoadedCount, so the whole next page is
                    // requested from the service.
                    nextItems = await _tutorialService.GetTutorialsByTag(Tag, LoadedCount, ConstVariables.NumberOfTutorialItemsPerLoad);
                    if (nextItems == null)
                    {
                        return;
                    }
                    DataModel.GuidancesByTag.AddGuidance(nextItems);

                    LoadedCount += nextItems.Count;
                }

                // The whole collection is replaced by the old items followed by the new ones,
                // rather than added to in place.
                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(TutorialItemViewModels.Concat(
                      new ObservableCollection<TutorialItemViewModel>(nextItems.Select(t => new TutorialItemViewModel(t)))));
            }
            finally
            {
                // In finally, so the semaphore is also released on the early returns and when a
                // call throws.
                _lock.Release();
            }
        }
    }
}
