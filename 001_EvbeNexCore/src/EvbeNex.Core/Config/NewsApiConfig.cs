/*
 * Holds the relative urls of the news and news topic endpoints, each made by putting a route after
 * one shared prefix. The language-specific routes take the language as a format slot.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for news and news topics
    /// </summary>
    public class NewsApiConfig
    {
        private const string Base = "api/news/";

        public string AllTopics => Base + "alltopics";
        public string AllTopicsByLanguage => Base + "alltopicsbylanguage?language={0}";
        public string GetHighLightTopic => Base + "gethighlighttopic";
        public string GetHighLightTopicByLanguage => Base + "gethighlighttopicbylanguage?language={0}";
        /// <summary>
        /// Three slots in order: topic id, then the from and to bounds of the range.
        /// </summary>
        public string AllNewsByTopic => Base + "allnewsbytopic?topicid={0}&from={1}&to={2}";
        public string GetNewsById => Base + "getnewsbyid?topicid={0}&id={1}";
        public string GetMostSearched => Base + "getmostsearched?language={0}";
        public string GetAllNewsTitles => Base + "getallnewstitles?language={0}";
        /// <summary>
        /// Three slots: keyword, page and language, unlike the product search, which has no
        /// language slot.
        /// </summary>
        public string Search => Base + "search?keyword={0}&page={1}&language={2}";
    }
}
