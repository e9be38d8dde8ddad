// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// NewsApiConfig: topics by language, a topic's news page by page, one article, featured news, titles, search and
    /// the most searched keywords (each search is counted)
    /// </summary>
    public static class NewsRoutes
    {
        private const int SearchPageSize = 10;
        private const int MostSearchedCount = 4;

        public static void Map(WebApplication app, Store store)
        {
            var config = new NewsApiConfig();
            var data = Store.LoadSeed<NewsData>("News");

            app.MapApi("GET", config.AllTopics, true, store, request => ApiRoute.Json(data.Topics));
            app.MapApi("GET", config.AllTopicsByLanguage, true, store, request => WithLanguage(data, request.Args[0],
                languageId => ApiRoute.Json(data.Topics.Where(x => x.LanguageId == languageId).ToList())));
            app.MapApi("GET", config.GetHighLightTopic, true, store, request =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(data.Visible().Where(x => x.IsFeatured).ToList());
                }
            });
            app.MapApi("GET", config.GetHighLightTopicByLanguage, true, store, request => WithLanguage(data, request.Args[0], languageId =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(data.Visible().Where(x => x.IsFeatured && x.LanguageId == languageId).ToList());
                }
            }));
            app.MapApi("GET", config.AllNewsByTopic, true, store, request =>
            {
                if (!Guid.TryParse(request.Args[0], out var topicId) || !int.TryParse(request.Args[1], out var from) || from < 0
                    || !int.TryParse(request.Args[2], out var count) || count < 0)
                {
                    return ApiRoute.Json(new { Message = "topicid, from and to (a count) are needed" }, StatusCodes.Status400BadRequest);
                }

                if (data.Topics.All(x => x.Id != topicId))
                {
                    return ApiRoute.Json(new { Message = "No such topic" }, StatusCodes.Status404NotFound);
                }

                lock (store.Lock)
                {
                    return ApiRoute.Json(data.Visible().Where(x => x.TopicId == topicId).Skip(from).Take(count).ToList());
                }
            });
            app.MapApi("GET", config.GetNewsById, true, store, request =>
            {
                Guid.TryParse(request.Args[0], out var topicId);
                Guid.TryParse(request.Args[1], out var id);
                lock (store.Lock)
                {
                    var news = data.Visible().FirstOrDefault(x => x.Id == id && x.TopicId == topicId);
                    return news == null ? ApiRoute.Json(new { Message = "No such news" }, StatusCodes.Status404NotFound) : ApiRoute.Json(news);
                }
            });
            app.MapApi("GET", config.GetMostSearched, true, store, request => WithLanguage(data, request.Args[0], languageId =>
            {
                lock (store.Lock)
                {
                    var counts = data.CountsOf(languageId);
                    return ApiRoute.Json(counts.OrderByDescending(x => x.Value).ThenBy(x => x.Key).Take(MostSearchedCount).Select(x => x.Key).ToList());
                }
            }));
            app.MapApi("GET", config.GetAllNewsTitles, true, store, request => WithLanguage(data, request.Args[0], languageId =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(data.Articles(languageId).Select(x => x.Title).ToList());
                }
            }));
            app.MapApi("GET", config.Search, true, store, request => WithLanguage(data, request.Args[2], languageId =>
            {
                var keyword = request.Args[0]?.Trim();
                if (string.IsNullOrEmpty(keyword) || !int.TryParse(request.Args[1], out var page) || page < 0)
                {
                    return ApiRoute.Json(new { Message = "keyword and page are needed" }, StatusCodes.Status400BadRequest);
                }

                var plain = Plain(keyword);
                lock (store.Lock)
                {
                    if (page == 0)
                    {
                        var counts = data.CountsOf(languageId);
                        var key = keyword.ToLower();
                        counts[key] = counts.TryGetValue(key, out var times) ? times + 1 : 1;
                    }

                    var found = data.Articles(languageId).Where(x => Plain(x.Title).Contains(plain) || Plain(Regex.Replace(x.Content, "<[^>]+>", " ")).Contains(plain));
                    return ApiRoute.Json(found.Skip(page * SearchPageSize).Take(SearchPageSize).ToList());
                }
            }));
        }

        /// <summary>
        /// The answer for the language given by name or number ("English", "1"); 400 for any other
        /// </summary>
        private static IResult WithLanguage(NewsData data, string language, Func<string, IResult> answer)
        {
            if (!Enum.TryParse<LanguageType>(language, true, out var type) || !Enum.IsDefined(typeof(LanguageType), type))
            {
                return ApiRoute.Json(new { Message = "Unknown language" }, StatusCodes.Status400BadRequest);
            }

            return answer(data.Languages[type]);
        }

        /// <summary>
        /// Text compared regardless of case and Vietnamese tone marks
        /// </summary>
        private static string Plain(string text) => WebUtility.HtmlDecode(text ?? string.Empty).ToLower().ToVietnameseNoTones();
    }

    /// <summary>
    /// Seed/News.json: the language ids, topics, news, and how often each keyword was searched by language
    /// </summary>
    public class NewsData
    {
        public Dictionary<LanguageType, string> Languages { get; set; }

        public List<NewsTopic> Topics { get; set; }

        public List<News> News { get; set; }

        public Dictionary<LanguageType, Dictionary<string, int>> SearchCounts { get; set; }

        /// <summary>
        /// Public, unexpired news, latest first
        /// </summary>
        public IEnumerable<News> Visible() => News.Where(x => x.IsPublic && (x.ExpiredTime == null || x.ExpiredTime > DateTime.Now)).OrderByDescending(x => x.UpdatedTime);

        /// <summary>
        /// The visible news of a language that are articles (not in a video topic)
        /// </summary>
        public IEnumerable<News> Articles(string languageId)
        {
            var videoTopics = Topics.Where(x => x.Type == "Video").Select(x => x.Id).ToList();
            return Visible().Where(x => x.LanguageId == languageId && !videoTopics.Contains(x.TopicId));
        }

        public Dictionary<string, int> CountsOf(string languageId)
        {
            var language = Languages.First(x => x.Value == languageId).Key;
            if (!SearchCounts.TryGetValue(language, out var counts))
            {
                SearchCounts[language] = counts = new Dictionary<string, int>();
            }

            return counts;
        }
    }
}
