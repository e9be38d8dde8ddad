/*
 * Reads news topics, highlights, articles, most-searched terms, titles and search results. Topics
 * and highlights have variants taking a language string, while the search and title calls take a
 * LanguageType. GetNewsByTopic takes from and to, where the other paged calls here take from and
 * count.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface INewsService
    {
        Task<List<NewsTopic>> GetAllTopic();
        Task<List<NewsTopic>> GetAllTopicByLanguage(string language);
        Task<List<News>> GetHighLightNews();
        Task<List<News>> GetHighLightNewsByLanguage(string language);
        Task<List<News>> GetNewsByTopic(Guid topicId, int from, int to);
        Task<News> GetNewsById(Guid topicId, Guid id);
        Task<List<string>> GetMostSearched(LanguageType language);
        Task<List<string>> GetAllNewsTitles(LanguageType language);
        Task<List<News>> Search(string keyword, int page, LanguageType language);
    }
}
