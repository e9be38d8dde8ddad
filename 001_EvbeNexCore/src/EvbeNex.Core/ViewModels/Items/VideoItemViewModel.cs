/*
 * Wraps a news item that links to a YouTube video. The constructor pulls the video id out of the
 * news URL into a Video and takes its image URL as the thumbnail, and the remaining properties
 * expose the news text for display. A click opens VideoDetailViewModel with the news.
 */
using EvbeNex.Core.ViewModels.VideoCore;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Helpers;

using System;

namespace EvbeNex.Core.ViewModels.Items
{
    public class VideoItemViewModel : BaseItemViewModel
    {
        private Video _video;

        public Video Video
        {
            get => _video;
            set
            {
                _video = value;
                RaisePropertyChanged(() => Video);
            }
        }

        private string _imagePath;

        public string ImagePath
        {
            get => _imagePath;
            set
            {
                _imagePath = value;
                RaisePropertyChanged(() => ImagePath);
            }
        }

        private News _news;
        public VideoItemViewModel(News news)
        {
            _news = news;
            _video = GetVideo(news);
            ImagePath = string.IsNullOrEmpty(_video.YoutubeImageUrl) ? null : _video.YoutubeImageUrl;
        }

        /// <summary>
        /// Only URLs carrying a "?v=" query give an id: after trimming whitespace, the text after
        /// "?v=" up to the first '&amp;' is taken, so "watch?v=abc123&amp;t=10s" gives "abc123". A
        /// null URL or one without "?v=" gives an empty id; the news id is always kept.
        /// </summary>
        public Video GetVideo(News news)
        {
            if (news.YoutubeUrl == null)
                return new Video { YoutubeId = "", NewsId = news.Id };
            var retval = news.YoutubeUrl.TrimEnd().TrimStart().IndexOf("?v=");
            if (retval != -1)
            {
                var ytquery = news.YoutubeUrl.TrimEnd().TrimStart().Substring(retval + 3);
                var ytid = ytquery.Split('&')[0];
                return new Video { YoutubeId = ytid, NewsId = news.Id };
            }
            else
            {
                return new Video { YoutubeId = "", NewsId = news.Id };
            }
        }
        public string NewsTitle => _news.Title;
        public string NewsUpdatedTime => _news.UpdatedTime.ToString("dd/MM/yyyy   HH:mm");
        public string NewsContent => _news.Content;
        public string NewsDescription=> StringHelper.ConvertHtmlToText(_news.Content);

        protected override void OnItemClick()
        {
            NavigationService.Navigate<VideoDetailViewModel, News>(_news);
        }

    }
}
