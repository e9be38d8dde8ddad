/*
 * Wraps one News record for list display and sharing. It builds thumbnail image URLs and
 * plain-text and share texts from the record. A tap opens the detail screen with the record, and
 * the share command sends a title, text and deep link through the Plugin.Share share sheet.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Plugin.Share;
using Plugin.Share.Abstractions;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Models;
using EvbeNex.Core.ViewModels.NewsCore;

namespace EvbeNex.Core.ViewModels.Items
{
    public class NewsItemViewModel : BaseItemViewModel
    {
        #region Properties

        private readonly News _news;
        private ICommand _shareCommand;

        /// <summary>
        /// A deep link filled from ShareUrlTemplate with the News link type, the topic id prefixed
        /// by "/", and the news id.
        /// </summary>
        private string ShareUrl => string.Format(
            ConstVariables.ShareUrlTemplate,
            DeeplinkType.News,
            "/" + _news?.TopicId,
            _news?.Id);

        public ICommand ShareCommand => _shareCommand ??= new MvxCommand(OnShareCommand);

        #endregion Properties

        #region Functions

        /// <summary>
        /// news must not be null, because its ImagePath is read here. The thumbnail name is formed
        /// by inserting "thumbnail-" after the last '/', so "img/a.jpg" becomes
        /// "img/thumbnail-a.jpg". With no '/' the prefix goes at the start, and an empty path gives
        /// "".
        /// </summary>
        public NewsItemViewModel(News news)
        {
            _news = news;
            ImagePath = string.IsNullOrEmpty(news.ImagePath) ? "" :
                "https://cms.example/" + news.ImagePath.Insert(news.ImagePath.LastIndexOf("/") + 1, "thumbnail-");
        }

        /// <summary>
        /// Works on the record passed in, not on this item's record. The URL is trimmed, and the
        /// text after "?v=" up to the first '&amp;' becomes the id, so "...?v=abc&amp;t=5" gives
        /// "abc". A null URL, or one without "?v=", gives an empty id.
        /// </summary>
        public Video GetVideo(News news)
        {
            if (news.YoutubeUrl == null)
            {
                return new Video
                {
                    YoutubeId = "",
                    NewsId = news.Id
                };
            }

            var startIndex = news.YoutubeUrl.TrimEnd().TrimStart().IndexOf("?v=");
            if (startIndex != -1)
            {
                var source = news.YoutubeUrl.TrimEnd().TrimStart();
                var part = source.Substring(startIndex + 3);
                var urlYoutube = part.IndexOf('&') == -1 ? part : part.Substring(0, part.IndexOf('&'));
                return new Video()
                {
                    YoutubeId = urlYoutube,
                    NewsId = news.Id
                };
            }
            return new Video
            {
                YoutubeId = "",
                NewsId = news.Id
            };
        }

        protected override void OnItemClick() => NavigationService.Navigate<NewsDetailsViewModel, News>(_news);

        /// <summary>
        /// Unlike ImagePath, an empty featured path yields null rather than "".
        /// </summary>
        public string FeaturedImagePath
        {
            get
            {
                return !string.IsNullOrEmpty(_news.FeaturedImagePath)
                  ? "https://cms.example/" + _news.FeaturedImagePath.Insert(_news.FeaturedImagePath.LastIndexOf("/") + 1, "thumbnail-")
                  : null;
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

        /// <summary>
        /// A label chosen by IsFeatured comes first, then the trimmed title. The title gets ". "
        /// appended, or just " " if it already ends in a period. The content follows as plain text,
        /// and the whole is cut to MaxQuoteLength by SubStringWithEllipsis.
        /// </summary>
        public string ShareContent => _news == null
            ? ""
            : ((_news.IsFeatured ? Strings["FeatureNews"] : Strings["NewsFromEvbenex"])
            + ": "
            + _news.Title.TrimEnd()
            + (_news.Title.TrimEnd().EndsWith(".") ? " " : ". ")
            + _news.Content.ConvertHtmlToText()).SubStringWithEllipsis(ConstVariables.MaxQuoteLength);

        public string NewsTitle => _news.Title;

        public string NewsUpdatedTime => _news.UpdatedTime.ToString("dd/MM/yyyy   HH:mm");

        public string NewsContent => _news.Content;

        public string NewsDescription => _news.Content.ConvertHtmlToText();

        private void OnShareCommand()
        {
            var message = new ShareMessage
            {
                Title = _news.Title,
                Text = ShareContent,
                Url = ShareUrl
            };

            CrossShare.Current.Share(message);
        }

        #endregion Functions
    }
}
