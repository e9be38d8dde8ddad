/*
 * Shows one tutorial with its image, HTML content, tags and favorite state, and lets the user
 * share it or toggle it as a favorite. Prepare resolves the tutorial from the DataModel cache or,
 * failing that, from ITutorialService together with its topic, then fills the tag list and
 * favorite label and records a view. The favorite command, guarded by a semaphore, calls the
 * service, keeps DataModel.FavouriteTutorials in step and publishes ChangeTutorialFavoriteMessage.
 * Share builds its text and deep link from the loaded tutorial and topic.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Input;
    using System.Linq;

    using MvvmCross.Commands;

    using Plugin.Share;
    using Plugin.Share.Abstractions;
    using ShareMessage = Plugin.Share.Abstractions.ShareMessage;

    using EvbeNex.Core.Enums;
    using EvbeNex.Core.Helpers;
    using EvbeNex.Core.Messages;
    using EvbeNex.Core.Models;
    using EvbeNex.Core.Services.Inteface;
    using EvbeNex.Core.ViewModels.Base;
    using EvbeNex.Core.ViewModels.Items;
    using EvbeNex.Core.ViewModels.Popups;
    using EvbeNex.Shared.Models;
    using EvbeNex.Core.Resources;

    public class TutorialDetailsViewModel : ChildDetailViewModel<Guidance>
    {
        private Guidance _tutorial;

        /// <summary>
        /// Serializes favorite toggles so a second tap cannot read IsFavorite before the first
        /// toggle has flipped it.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        private GuidanceTopic _guidanceTopic;
        private ITutorialService _tutorialService;
        private string _noTagLabel;
        private string _favorite;
        private bool _isFavorite;
        private List<string> _tags;
        private List<TagItemViewModel> _tagItemViewModels;
        private ICommand _shareCommand;
        private string ShareUrl
        {
            get
            {
                // Fills ShareUrlTemplate with the tutorials deeplink type, the topic id prefixed
                // by a slash, and the tutorial id. With no topic, the second argument is just "/".
                return string.Format(ConstVariables.ShareUrlTemplate, DeeplinkType.Tutorials, "/" + _guidanceTopic?.Id.ToString(), _tutorial?.Id);
            }
        }
        public TutorialDetailsViewModel(ITutorialService tutorialService)
        {
            MasterViewModel.Instance.UpdateTitle("Tutorial", true);
            InitCommand();
            _tutorialService = tutorialService;
        }

        #region Properties

        public string TagTitleLabel
        {
            get
            {
                return Strings["Tag"].ToUpper();
            }
        }

        public string NewsShareLabel
        {
            get
            {
                return Strings["NewsShare"];
            }
        }

        public string NoTagLabel
        {
            get
            {
                return _noTagLabel;
            }
            set
            {
                _noTagLabel = value;
                RaisePropertyChanged(() => NoTagLabel);
            }
        }

        public string FavoriteLabel
        {
            get
            {
                return _favorite;
            }
            set
            {
                SetProperty(ref _favorite, value);
            }
        }

        public string TutorialImageUrl
        {
            get
            {
                // Returns a fixed base address joined to ImagePath, or null when the tutorial or
                // its path is missing.
                if (!string.IsNullOrEmpty(_tutorial?.ImagePath))
                {
                    return "https://cms.example/" + _tutorial?.ImagePath;
                }
                return null;
            }
        }

        public string TutorialTitle
        {
            get
            {
                return _tutorial?.Title;
            }
        }

        public string UpdatedTime
        {
            get
            {
                // CreatedTime is formatted with the localized DateTimeFormat pattern.
                return _tutorial?.CreatedTime.ToString(Strings["DateTimeFormat"]);
            }
        }

        public string TutorialDetailContent
        {
            get
            {
                return _tutorial?.Content;
            }
        }

        public bool IsFavorite
        {
            get
            {
                return _isFavorite;
            }
            set
            {
                SetProperty(ref _isFavorite, value);
            }
        }

        public List<string> Tags
        {
            get
            {
                return _tags;
            }
            set
            {
                _tags = value;
                // An empty tag list sets NoTagLabel to the localized "None"; a non-empty list
                // leaves any earlier label as it was.
                if (value.Count == 0)
                {
                    NoTagLabel = Strings["None"];
                }
                RaisePropertyChanged(() => Tags);
            }
        }

        public List<TagItemViewModel> TagItemViewModels
        {
            get
            {
                return _tagItemViewModels;
            }
            set
            {
                _tagItemViewModels = value;
                RaisePropertyChanged(() => TagItemViewModels);
            }
        }

        public string ShareContent
        {
            get
            {
                if (_tutorial != null)
                {
                    // Joins the localized prefix, the trimmed title, a separator and the content
                    // with HTML removed, then cuts the result with an ellipsis at MaxQuoteLength.
                    // A title "Setup" gets ". " appended while "Setup." gets only a space, so
                    // neither ends in a double period.
                    return  StringHelper.SubStringWithEllipsis(Strings["TutorialFromEvbenex"] + ": " + _tutorial.Title.Trim() + (_tutorial.Title.TrimEnd().EndsWith(".") ? " " : ". ") + StringHelper.ConvertHtmlToText(_tutorial.Content), ConstVariables.MaxQuoteLength);
                }
                return "";
            }
        }

        public ICommand ShareCommand
        {
            get
            {
                // The command is created on first read and reused after that.
                return _shareCommand ?? (_shareCommand = new MvxCommand(OnShareCommand));
            }
        }
        #endregion

        #region Commands

        public MvxCommand FavoriteCommand { get; private set; }

        public MvxCommand<string> InWebViewImageClicked { get; private set; }

        private void InitCommand()
        {
            FavoriteCommand = new MvxCommand(OnFavoriteCommand);
            InWebViewImageClicked = new MvxCommand<string>(OnInWebviewImageClicked);
        }
        protected void OnShareCommand()
        {
            var message = new ShareMessage
            {
                Title = _tutorial.Title,
                Text = ShareContent,
                Url = ShareUrl
            };

            // Hands the message to the platform share sheet through the Share plugin.
            CrossShare.Current.Share(message);
        }

        private async void OnFavoriteCommand()
        {
            await _lock.WaitAsync();

            try
            {
                // Signed-out users, matched by either fixed value, only get the LoginRequired
                // message. Returning here still releases the lock through finally.
                if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
                {
                    MasterViewModel.Instance.ShowMessage(Strings["LoginRequired"]);
                    return;
                }

                bool result;
                // The favorites cache is loaded lazily so the add or remove below has a list to
                // update.
                if (DataModel.FavouriteTutorials == null)
                {
                    DataModel.FavouriteTutorials = await _tutorialService.GetAllFavorite();
                }
                if (IsFavorite)
                {
                    result = _tutorialService.RemoveFavorite(_tutorial.Id);
                }
                else
                {
                    result = _tutorialService.AddFavorite(_tutorial.Id);
                }

                // Local state changes only after the service reports success; on failure the flag,
                // label and cache keep their old values.
                if (result)
                {
                    IsFavorite = !IsFavorite;
                    _tutorial.IsFavourited = IsFavorite;
                    FavoriteLabel = _isFavorite ? Strings["RemoveFavorite"] : Strings["Favorite"];
                    if (IsFavorite)
                    {
                        DataModel.FavouriteTutorials.Add(_tutorial);
                    }
                    else
                    {
                        // Removal matches by Id, since the cached entry may be a different object
                        // from _tutorial.
                        DataModel.FavouriteTutorials.Remove(DataModel.FavouriteTutorials.FirstOrDefault(t => t.Id == _tutorial.Id));
                    }
                    MasterViewModel.Instance.ShowMessage(IsFavorite ? Strings["AddedToFavorite"] : Strings["RemovedFromFavorite"]);
                    // View models subscribed to this message can update their own favorite state
                    // for the same tutorial id.
                    SendChangeFavoriteMessage(_tutorial.Id, IsFavorite);
                }
                else
                {
                    MasterViewModel.Instance.ShowMessage(Strings["ErrorOccurred"]);
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        private void OnInWebviewImageClicked(string url)
        {
            // Wraps the clicked image URL as a single attachment and opens the full-image popup at
            // index 0.
            var images = new List<Attachment>
            {
                new Attachment { Path = url }
            };

            NavigationService.Navigate<PopupImageViewModel, FullImageParameter>(new FullImageParameter(images, 0, null, null, true));
        }
        #endregion

        public override async void Prepare(Guidance tutorial)
        {
            // The cache lookup comes first; the service is called only when DataModel has no
            // tutorial with this id.
            _tutorial = DataModel.GetTutorialById(tutorial.Id);
            bool isGetFromApi = false;
            if (_tutorial == null)
            {
                MasterViewModel.Instance.ShowIndicator();

                _tutorial = await _tutorialService.GetById(tutorial.Id);
                var topic = await _tutorialService.GetTopicById(tutorial.TopicId);
                MasterViewModel.Instance.HideIndicator();
                if (topic != null)
                {
                    // Only Id, Name and Type are copied from the fetched topic.
                    _guidanceTopic = new GuidanceTopic() { Id = topic.Id, Name = topic.Name, Type = topic.Type };
                }
                isGetFromApi = true;
            }

            if (_tutorial != null)
            {
                // The platform newline sequence in the content becomes a space before the content
                // is shown or shared.
                _tutorial.Content = _tutorial.Content.Replace(Environment.NewLine, " ");
                if (_guidanceTopic == null)
                {
                    _guidanceTopic = DataModel.GetGuidanceTopicById(_tutorial.TopicId);

                }
                if (_tutorial != null)
                {
                    IsFavorite = _tutorial.IsFavourited;
                    FavoriteLabel = _isFavorite ? Strings["RemoveFavorite"] : Strings["Favorite"];
                    if (_tutorial.Tag != null)
                    {
                        // Tags are split on commas with empty entries dropped but not trimmed:
                        // "a,,b" gives ["a","b"], while "a, b" gives ["a"," b"].
                        Tags = new List<string>(_tutorial.Tag.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                    }
                    else
                    {
                        Tags = new List<string>();
                    }
                    TagItemViewModels = Tags.Select(t => new TagItemViewModel(t)).ToList();
                    // Records a view of this tutorial with the service each time Prepare finds it.
                    _tutorialService.AddViewNo(_tutorial.Id);
                }
                else
                {
                    TagItemViewModels = new List<TagItemViewModel>();
                }
            }
            if (isGetFromApi)
            {
                MasterViewModel.Instance.UpdateTitle("Tutorial", true);
                // Prepare is async void, so the view may have bound before the fetch finished.
                // Raising all properties makes it read the loaded values.
                this.RaiseAllPropertiesChanged();
            }
        }

        #region Events

        protected override void UnRegisterEvent()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            // Re-applies the "Tutorial" title each time the screen becomes active.
            MasterViewModel.Instance.UpdateTitle("Tutorial", true);
        }
        private void SendChangeFavoriteMessage(Guid id, bool isFavorite)
        {
            var changeTutorialFavoriteMessage = new ChangeTutorialFavoriteMessage(this, id, isFavorite);

            Messenger.Publish(changeTutorialFavoriteMessage);
        }


        #endregion
    }
}
