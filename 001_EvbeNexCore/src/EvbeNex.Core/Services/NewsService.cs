/*
 * Fetches news topics, news items, search terms and search results from a web API through the base
 * class's ApiHelper, using URL format strings from NewsApiConfig. Each method formats a URL, sends
 * a GET and deserializes RawContent with JsonHelper only when PreHandleResponse accepts the
 * response. Apart from the config, no state is kept between calls. On failure, the topic and news
 * list methods return an empty list, while GetNewsById, GetMostSearched, GetAllNewsTitles and
 * Search return null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class NewsService : BaseService, INewsService
    {
        /// <summary>
        /// Created once in the constructor; the data model goes only to the base class.
        /// </summary>
        private readonly NewsApiConfig _config;

        public NewsService(IDataModel dataModel, WebApiHelper apiHelper)
            : base(dataModel, apiHelper)
        {
            _config = new NewsApiConfig();
        }

        public async Task<List<NewsTopic>> GetAllTopic()
        {
            // Starts as an empty list so a rejected response returns an empty list instead of
            // null; the next four methods follow the same pattern.
            var newsTopics = new List<NewsTopic>();

            var response = await ApiHelper.Get(_config.AllTopics);

            // Only PreHandleResponse is checked here, not response.Success.
            if (PreHandleResponse(response))
            {
                newsTopics = JsonHelper.Deserialize<List<NewsTopic>>(response.RawContent);
            }

            return newsTopics;
        }

        public async Task<List<NewsTopic>> GetAllTopicByLanguage(string language)
        {
            var newsTopics = new List<NewsTopic>();

            var response = await ApiHelper.Get(string.Format(_config.AllTopicsByLanguage, language));

            if (PreHandleResponse(response))
            {
                newsTopics = JsonHelper.Deserialize<List<NewsTopic>>(response.RawContent);
            }

            return newsTopics;
        }

        public async Task<List<News>> GetHighLightNews()
        {
            var news = new List<News>();

            var response = await ApiHelper.Get(_config.GetHighLightTopic);

            if (PreHandleResponse(response))
            {
                news = JsonHelper.Deserialize<List<News>>(response.RawContent);
            }

            return news;
        }

        public async Task<List<News>> GetHighLightNewsByLanguage(string language)
        {
            var news = new List<News>();

            var response = await ApiHelper.Get(string.Format(_config.GetHighLightTopicByLanguage, language));

            if (PreHandleResponse(response))
            {
                news = JsonHelper.Deserialize<List<News>>(response.RawContent);
            }

            return news;
        }

        public async Task<List<News>> GetNewsByTopic(Guid topicId, int from, int to)
        {
            var news = new List<News>();

            // from and to are put into the URL as given, with no range check here, so a from
            // greater than to reaches the server unchanged.
            var response = await ApiHelper.Get(string.Format(_config.AllNewsByTopic, topicId, from, to));

            if (PreHandleResponse(response))
            {
                news = JsonHelper.Deserialize<List<News>>(response.RawContent);
            }

            return news;
        }

        public async Task<News> GetNewsById(Guid topicId, Guid id)
        {
            News news = null;

            // Both the topic id and the news id go into the URL; a rejected response leaves news
            // null.
            var response = await ApiHelper.Get(string.Format(_config.GetNewsById, topicId, id));

            if (PreHandleResponse(response))
            {
                news = JsonHelper.Deserialize<News>(response.RawContent);
            }

            return news;
        }

        public async Task<List<string>> GetMostSearched(LanguageType language)
        {
            // The int cast sends the language enum as its numeric value.
            var response = await ApiHelper.Get(string.Format(_config.GetMostSearched, (int)language));

            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<List<string>>(response.RawContent);
            }

            return null;
        }

        public async Task<List<string>> GetAllNewsTitles(LanguageType language)
        {
            var response = await ApiHelper.Get(string.Format(_config.GetAllNewsTitles, (int)language));

            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<List<string>>(response.RawContent);
            }

            return null;
        }

        public async Task<List<News>> Search(string keyword, int page, LanguageType language)
        {
            // A null keyword is sent as an empty string and is escaped before it goes into the
            // URL; page is passed through unchanged.
            var response = await ApiHelper.Get(string.Format(_config.Search, Uri.EscapeDataString(keyword ?? string.Empty), page, language));

            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<List<News>>(response.RawContent);
            }

            // Returns null rather than an empty list, so a failed search can be told apart from
            // one with no hits.
            return null;
        }
    }
}
