/*
 * Lists the tutorials the user has favorited, using the shared filterable tutorial list base. The
 * constructor sets the favorites title, clears the shared selected topic, stores a favorites-only
 * filter in DataModel and then loads. RefreshTutorialList replaces the whole list from the service
 * in one call, with no paging.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Support
{
    public class TutorialFavoriteListViewModel : BaseTutorialListWithFilterViewModel
    {
        public TutorialFavoriteListViewModel(ITutorialService tutorialService) : base(tutorialService)
        {
            OldTopicName = Topic = Strings["TutorialFavorite"].ToUpper();
            DataModel.SelectedTutorialTopicId = Guid.Empty;
            IsFilterFavorite = true;
            DataModel.TutorialFilter = new GuidanceFilter { OnlyFavourited = true };
            SavedTopicTitle = Topic;
            InitItems();
        }

        void InitItems()
        {
            RefreshTutorialList();
        }

        protected override async void RefreshTutorialList()
        {
            // Async void, so the constructor returns before the favorites arrive. A null result
            // keeps the previous items, but FilterAmount is still recounted.
            var items = await TutorialService.GetAllFavorite();
            DataModel.FavouriteTutorials = items;
            if (items != null)
                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(items.Select(t => new TutorialItemViewModel(t, null)));
            FilterAmount = CountFilterAmount();

        }

        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle("TutorialFavorite", true);
        }
    }

}
