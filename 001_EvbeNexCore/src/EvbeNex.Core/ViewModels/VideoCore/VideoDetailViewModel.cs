/*
 * Loads and presents one video news item. Prepare takes the item from the local data model or, if
 * absent, from the news service, replaces its content's newlines with spaces and builds a Video
 * whose id is parsed from the item's YouTube URL. The display properties read the fields Prepare
 * sets. Share sends the title, shortened plain-text description and URL through the share plugin.
 * Play navigates to the full-screen view with the parsed id.
 */
using System;
using System.Linq;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using Plugin.Share;
using Plugin.Share.Abstractions;


namespace EvbeNex.Core.ViewModels.VideoCore
{
    public class VideoDetailViewModel : ChildDetailViewModel<News>
    {
        private News _news;
        private Video _video;

        private readonly INewsService _newsService;
        public News news {
            get { return _news; }
            set{
                _news = value;
                RaisePropertyChanged(() => news);
            }
        }

        public Video Video
        {
            get => _video;
            set
            {
                _video = value;
                RaisePropertyChanged(() => Video);
            }
        }

        public VideoDetailViewModel(INewsService newsService)
        {
            MasterViewModel.Instance.Title = Strings["VideoDetail"].ToUpper();
            _newsService = newsService;
            ShareCommand = new MvxCommand(OnShareCommand);
            // The lambda reads _video when the command runs, so it uses whatever video Prepare
            // last assigned.
            PlayVideoCommand = new MvxCommand(() => NavigationService.Navigate<VideoFullScreenViewModel, string>(_video.YoutubeId));
        }

        private void OnShareCommand()
        {
            CrossShare.Current.Share(new ShareMessage
            {
                Title = _news.Title,
                Text = VideoDescription.SubStringWithEllipsis(ConstVariables.MaxQuoteLength),
                Url = _news.YoutubeUrl
            });
        }

        public string YoutubeImage
        {
            get
            {
                // An empty URL also yields null, so the view gets no image source rather than an
                // empty string.
                if (!string.IsNullOrEmpty(_video.YoutubeImageUrl))
                    return _video.YoutubeImageUrl;

                return null;
            }
        }

        public string VideoTitle => _news.Title;

        /// <summary>
        /// Day/month/year, then 24-hour time, separated by three spaces.
        /// </summary>
        public string VideoUpdatedTime => _news.UpdatedTime.ToString("dd/MM/yyyy   HH:mm");

        public string VideoContent => _news.Content;

        public string VideoDescription => _news.Content.ConvertHtmlToText();

        public string VideoShareLabel => Strings["VideoShare"];

        public MvxCommand ShareCommand { get; private set; }

        /// <summary>
        /// Tap on the video: plays it full screen
        /// </summary>
        public MvxCommand PlayVideoCommand { get; private set; }


        /// <summary>
        /// On a cache hit nothing is awaited, so the fields are set before Prepare returns. Only
        /// after a server fetch, which finishes later, are all properties raised again so the bound
        /// view refreshes.
        /// </summary>
        public override async void Prepare(News news)
        {
            var topicId = news.TopicId;
            var isFirstGetData = false;
            // get news from cache
            _news = DataModel.GetNewsById(topicId, news.Id);
            if (_news == null)
            {
                // get news from server
                MasterViewModel.Instance.ShowIndicator();
                _news = await _newsService.GetNewsById(topicId, news.Id);
                MasterViewModel.Instance.HideIndicator();
                isFirstGetData = true;
            }

            if (_news != null)
            {
                _news.Content = _news.Content.Replace(Environment.NewLine, " ");
                // The video is parsed from the navigation argument's URL, not from the loaded
                // item.
                _video = GetVideo(news);
            }

            if (isFirstGetData && _news != null)
            {
                MasterViewModel.Instance.Title = Strings["VideoDetail"].ToUpper();
                
                RaiseAllPropertiesChanged();
            }
        }

        public Video GetVideo(News news)
        {
            if (news.YoutubeUrl == null)
                return new Video()
                {
                    YoutubeId = "",
                    NewsId = news.Id
                };

            var vidInd = news.YoutubeUrl.TrimEnd().TrimStart().IndexOf("?v=");
            if (vidInd != -1)
            {
                var vidQuery = news.YoutubeUrl.TrimEnd().TrimStart().Substring(vidInd + 3);

                var vidId = vidQuery.IndexOf('&') != -1 ? vidQuery.Substring(0, vidQuery.IndexOf('&')) : vidQuery;

                return new Video()
                {
                    YoutubeId = vidId,
                    NewsId = news.Id
                };
            }
            else
            {
                // A URL without "?v=" gets the same empty id as a missing URL.
                return new Video()
                {
                    YoutubeId = "",
                    NewsId = news.Id
                };
            }
        }
        
        /// <summary>
        /// There are no event subscriptions to release.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
    }
}
