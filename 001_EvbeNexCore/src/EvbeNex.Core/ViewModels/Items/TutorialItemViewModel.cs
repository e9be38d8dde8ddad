/*
 * Presents one tutorial with its thumbnail, title, creation time and favorite flag, and opens its
 * details on click. FavoriteCommand toggles the favorite through the tutorial service. It then
 * brings the item, the cached tutorial in DataModel, the shared favorites list and any message
 * listeners in line with the new state. A one-slot semaphore lets only one toggle run at a time
 * per item.
 */
using System;
using System.Linq;
using System.Threading;
using EvbeNex.Core.Constants;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Models;
using I18NPortable;
using MvvmCross;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Tutorial item view model
    /// </summary>
    public class TutorialItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// With one permit, a second tap waits until the first toggle finishes, including its
        /// awaited favorites load, rather than reading a half-updated IsFavorite.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private Guidance _tutorial;
        private ITutorialService _tutorialService;
        private Action _clicked;
        private bool _isFavorite;

        public Guidance Tutorial => _tutorial;

        public TutorialItemViewModel(Guidance tutorial, Action clicked = null)
        {
            _tutorial = tutorial;
            this._tutorialService = Mvx.IoCProvider.Resolve<ITutorialService>();
            _clicked = clicked;
            FavoriteCommand = new MvxCommand(OnFavoriteCommand);
            // The initial state comes from the tutorial; later flips write back to it.
            this.IsFavorite = tutorial.IsFavourited;
        }

        public MvxCommand FavoriteCommand { get; private set; }

        public string ImagePath
        {
            // Inserts the thumbnail prefix after the last slash of the stored path, so "a/b/c.jpg"
            // becomes "a/b/thumbnail-c.jpg". A path with no slash gets the prefix at the start,
            // since -1 plus one is zero. A null or empty path yields null.
            get => !string.IsNullOrEmpty(_tutorial.ImagePath) ? $"https://cms.portal.example/{_tutorial.ImagePath.Insert(_tutorial.ImagePath.LastIndexOf("/") + 1, "thumbnail-")}" : null;
        }

        public string Title => _tutorial.Title;
        
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set
            {
                _isFavorite = value;
                RaisePropertyChanged(() => IsFavorite);
            }
        }

        public string CreatedTime => _tutorial.CreatedTime.ToString("dd/MM/yyyy   HH:mm");

        private async void OnFavoriteCommand()
        {
            await _lock.WaitAsync();
            try
            {
                // When the user matches either of the fixed values checked here, only the
                // login-required message is shown; the finally block still releases the lock.
                if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
                {
                    MasterViewModel.Instance.ShowMessage(Strings[LanguageKeys.LoginRequired]);
                    return;
                }

                bool result;
                // The current flag picks the service call: remove when favorited, add otherwise.
                if (this.IsFavorite)
                {
                    result = _tutorialService.RemoveFavorite(_tutorial.Id);
                }
                else
                {
                    result = _tutorialService.AddFavorite(_tutorial.Id);
                }

                if (result)
                {
                    // A missing favorites list is loaded before the flip, so the add or remove
                    // below has a list to work on.
                    if (DataModel.FavouriteTutorials == null)
                    {
                        DataModel.FavouriteTutorials = await _tutorialService.GetAllFavorite();
                    }

                    // The flip comes first because the updates below, the message text and the
                    // published message all read the new value.
                    IsFavorite = !IsFavorite;

                    //Update data
                    _tutorial.IsFavourited = IsFavorite;
                    var tut = DataModel.GetTutorialById(_tutorial.Id);
                    if (tut != null)
                    {
                        tut.IsFavourited = IsFavorite;
                    }

                    if (IsFavorite)
                    {
                        DataModel.FavouriteTutorials.Add(_tutorial);
                    }
                    else
                    {
                        // The entry is found by matching Id rather than by reference, so an entry
                        // loaded separately for the same tutorial is still removed.
                        DataModel.FavouriteTutorials.Remove(DataModel.FavouriteTutorials.FirstOrDefault(t => t.Id == _tutorial.Id));
                    }

                    MasterViewModel.Instance.ShowMessage(IsFavorite ? Strings[LanguageKeys.AddedToFavorite] : Strings[LanguageKeys.RemovedFromFavorite]);

                    SendChangeFavoriteMessage();
                }
                else
                {
                    // On failure only the error message is shown; the flag, the caches and the
                    // listeners are left unchanged.
                    MasterViewModel.Instance.ShowMessage(Strings[LanguageKeys.ErrorOccurred]);
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        private void SendChangeFavoriteMessage()
        {
            // The message carries the sender, the tutorial Id and the new state, so other views
            // showing the same tutorial can update.
            var msg = new ChangeTutorialFavoriteMessage(this, this._tutorial.Id, IsFavorite);
            Messenger.Publish(msg);
        }

        protected override void OnItemClick()
        {
            // The callback runs before navigation.
            _clicked?.Invoke();
            this.NavigationService.Navigate<TutorialDetailsViewModel, Guidance>(_tutorial);
        }
    }
}
