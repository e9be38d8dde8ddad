/*
 * Holds a topic's articles and serves them in pages: NewsFromIndex returns a slice of the list,
 * and AddNews appends a further page to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class NewsTopic : Topic
    {
        [DataMember(Name = "LanguageId")]
        public string LanguageId { get; set; }

        [DataMember(Name = "Articles")]
        public List<News> News { get; set; }

        public List<News> NewsFromIndex(int index, int count)
        {
            // With no list, or an index at or past the end, an empty list comes back.
            if (News != null && index < News.Count)
            {
                // The count is cut to what remains, e.g. 25 articles, index 20 and count 10 give
                // the last 5.
                return News.GetRange(index, News.Count >= index + count ? count : News.Count - index);
            }

            return new List<News>();
        }

        public void AddNews(ICollection<News> news)
        {
            if (news == null || news.Count == 0)
            {
                return;
            }

            if (News == null)
            {
                News = new List<News>();
            }

            News.AddRange(news);
        }
    }
}
