/*
 * Holds the relative urls of the support question endpoints, each made by putting a route after
 * one shared prefix, with slots filled in order.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for support questions
    /// </summary>
    public class SupportApiConfig
    {
        private const string Base = "api/support/";

        public string PostSupportRequest => Base + "postsupportrequest";
        public string PostSupportRequestImages => Base + "postsupportrequestimages";
        /// <summary>
        /// This route and the two below share the same paging pair: {0} is the index to start from
        /// and {1} is the count.
        /// </summary>
        public string GetSupportsByRange => Base + "getsupportsbyrange?from={0}&count={1}";
        public string GetSupportsByCustomer => Base + "getsupportsbycustomer?from={0}&count={1}";
        public string GetSupportsBySupporter => Base + "getsupportsbysupporter?from={0}&count={1}";
        public string GetSupportById => Base + "getsupportbyid?id={0}";
        public string CountSupportsBySupportStatus => Base + "countsupportsbysupportstatus";
        public string GetFilteredSupports => Base + "getfilteredsupports";
        /// <summary>
        /// Three slots in order: question id, status, and answer content. The answer text goes into
        /// the query string.
        /// </summary>
        public string UpdateQuestionStatus => Base + "updatequestionstatus?questionid={0}&status={1}&answercontent={2}";
        /// <summary>
        /// Two slots: question id, then the vote.
        /// </summary>
        public string UpdateQuestionRating => Base + "updatequestionrating?questionid={0}&vote={1}";
    }
}
