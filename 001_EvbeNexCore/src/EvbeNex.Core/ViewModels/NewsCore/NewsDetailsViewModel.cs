/*
 * Displays one news item and lets the user share it. Prepare picks the topic id, reads the item
 * from the local DataModel cache and, on a miss, fetches it from the news service while the busy
 * indicator shows. It then flattens newlines in the content. The display properties return an
 * empty string, or null for images, until _news is set. The share command combines the title, a
 * shortened plain-text summary and a deep link, then hands them to CrossShare.
 */
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using System.Windows.Input;

namespace EvbeNex.Core.ViewModels.NewsCore
{
    public class NewsDetailsViewModel : ChildDetailViewModel<News>
    {
        private News _news;
        private INewsService _newsService;
        /// <summary>
        /// Fills the share template with the deeplink type, the topic id prefixed by "/", and the
        /// news id. If _news is null, the topic part becomes a bare "/".
        /// </summary>
        private string ShareUrl => string.Format(ConstVariables.ShareUrlTemplate,
                                                 DeeplinkType.News,
                                                 "/" + _news?.TopicId,
                                                 _news?.Id);
        private ICommand _shareCommand;
        public ICommand ShareCommand
        {
            get { return _shareCommand ?? (_shareCommand = new MvxCommand(OnShareCommand)); }
        }

        /// <summary>
        /// Reads _news.Title and ShareContent without null checks, so it must only run after
        /// Prepare has set _news.
        /// </summary>
        private void OnShareCommand()
        {
            var shareMsg = new ShareMessage
            {
                Title = _news.Title,
                Text = ShareContent,
                Url = ShareUrl,
            };
            CrossShare.Current.Share(shareMsg);
        }
        public NewsDetailsViewModel(INewsService newsService)
        {
            MasterViewModel.Instance.Title = Strings["NewsDetail"].ToUpper();
            _newsService = newsService;
        }

        public string NewsShare { get => Strings["NewsShare"]; }

        /// <summary>
        /// Gives the same value as NewsImageUrl: a fixed base address joined to the relative image
        /// path, or null when there is no path.
        /// </summary>
        public string ImagePath => !string.IsNullOrEmpty(_news?.ImagePath) ? "https://cms.example/" + _news?.ImagePath : null;

        public string NewsTitle
        {
            get
            {
                if (_news != null)
                {
                    return _news.Title;
                }
                return "";
            }
        }

        public string NewsUpdatedTime
        {
            get
            {
                if (_news != null)
                {
                    // There are three spaces between the date and the time, e.g. "05/03/2021
                    // 14:07".
                    return _news.UpdatedTime.ToString("dd/MM/yyyy   HH:mm");
                }
                return "";
            }
        }

        public string NewsContent
        {
            get
            {
                if (_news != null)
                {
                    return _news.Content;
                }
                return "";
            }
        }
        public string NewsImageUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(_news?.ImagePath))
                {
                    return "https://cms.example/" + _news?.ImagePath;
                }
                return null;
            }
        }
        /// <summary>
        /// Because this method is async void, the caller does not wait for it. A cache hit sets
        /// _news before Prepare returns, but the service fetch finishes later.
        /// </summary>
        public override async void Prepare(News news)
        {
            var warningTopicId = DbConstants.WARNING_TOPIC_ID_VN;
            if (DataModel.Language == LanguageType.English)
            {
                warningTopicId = DbConstants.WARNING_TOPIC_ID_EN;
            }

            // Featured items are looked up under the warning topic. The _VN id is the default, and
            // the _EN id replaces it when the language is English.
            var topicId = news.IsFeatured ? warningTopicId : news.TopicId;

            var isRaiseAfterGetDetailsFromApi = false;
            _news = DataModel.GetNewsById(topicId, news.Id);
            if (_news == null)
            {
                MasterViewModel.Instance.ShowIndicator(null);
                _news = await _newsService.GetNewsById(topicId, news.Id);
                MasterViewModel.Instance.HideIndicator();
                isRaiseAfterGetDetailsFromApi = true;
            }

            if (_news != null)
            {
                // Swaps the platform newline sequence in the content for single spaces.
                _news.Content = _news.Content.Replace(Environment.NewLine, " ");
            }

            // Only the awaited service path refreshes the title and raises every property, because
            // bindings may already have read the empty values.
            if (isRaiseAfterGetDetailsFromApi)
            {
                MasterViewModel.Instance.Title = Strings["NewsDetail"].ToUpper();
                RaiseAllPropertiesChanged();
            }
        }

        public string ShareContent
        {
            get
            {
                // Builds "<label>: <trimmed title>" and adds ". " unless the title already ends
                // with ".", in which case it adds only a space. It then appends the HTML content
                // as plain text and truncates the result to MaxQuoteLength with an ellipsis. For
                // example, "Storm" and "Storm." both become "<label>: Storm. <text>".
                return  StringHelper.SubStringWithEllipsis((_news.IsFeatured ? Strings["FeatureNews"] : Strings["NewsFromEvbenex"]) +  ": "+ _news.Title.TrimEnd() + (_news.Title.TrimEnd().EndsWith(".") ? " " : ". ") + StringHelper.ConvertHtmlToText(_news.Content), ConstVariables.MaxQuoteLength);
            }
        }

        protected override void UnRegisterEvent() { }
    }
}
