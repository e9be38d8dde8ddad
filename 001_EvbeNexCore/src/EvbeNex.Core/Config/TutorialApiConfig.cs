/*
 * Holds the relative urls of the tutorial endpoints, each made by putting a route after one shared
 * prefix, with slots filled in order.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for tutorials (the knowledge base)
    /// </summary>
    public class TutorialApiConfig
    {
        private const string Base = "api/tutorial/";

        public string GetAll => Base + "getall";
        /// <summary>
        /// Three slots: topic id, the index to start from, and the count. The tag route has the
        /// same shape with a tag in place of the topic.
        /// </summary>
        public string GetByTopic => Base + "getbytopic?topicid={0}&from={1}&count={2}";
        public string GetById => Base + "getbyid?id={0}";
        public string GetTopicById => Base + "gettopicbyid?id={0}";
        public string Filter => Base + "filter";
        /// <summary>
        /// The query name here is guidanceid, while the view route below uses guideid.
        /// </summary>
        public string AddFavorite => Base + "addfavorite?guidanceid={0}";
        public string RemoveFavorite => Base + "removefavorite?guidanceid={0}";
        public string CountFavorite => Base + "countfavorite";
        public string GetByTag => Base + "getbytag?tag={0}&from={1}&count={2}";
        public string GetAllFavorite => Base + "getallfavorite";
        public string AddViewNo => Base + "addviewno?guideid={0}";
    }
}
