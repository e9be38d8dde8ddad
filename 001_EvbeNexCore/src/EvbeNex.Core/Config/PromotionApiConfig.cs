/*
 * Holds the relative urls of the promotion and customer file endpoints, each made by putting a
 * route after one shared prefix, with slots filled in order.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for promotions (business info) and customer files
    /// </summary>
    public class PromotionApiConfig
    {
        private const string Base = "api/promotion/";

        public string GetByRange => Base + "getbyrange?from={0}&count={1}";
        public string TotalUnread => Base + "totalunread";
        public string GetById => Base + "getbyid?id={0}";
        public string UpdateStatus => Base + "updatestatus?promotionid={0}";
        public string GetCustomerFileById => Base + "getcustomerfilebyid?id={0}";
        /// <summary>
        /// Two slots: {0} is the customer file id and {1} is the term id, in that order.
        /// </summary>
        public string UpdateCustomerFileStatus => Base + "updatecustomerfilestatus?customerfileid={0}&termid={1}";
        public string ConfirmReveiceFile => Base + "confirmreveicefile?customerfileid={0}";
        public string GetDeptDiscountTaCs => Base + "getdeptdiscounttacs";
    }
}
