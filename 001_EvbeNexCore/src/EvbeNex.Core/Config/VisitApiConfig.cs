/*
 * Holds the relative urls of the visit and visit report endpoints, each made by putting a route
 * after one shared prefix. The dashboard and count routes take no slots. The filter routes take a
 * page, and the single-item routes take an id.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for customer visits and visit reports
    /// </summary>
    public class VisitApiConfig
    {
        private const string Base = "api/visit/";

        public string GetVisitDashborad => Base + "getvisitdashborad";
        public string GetReportDashboard => Base + "getreportdashboard";
        public string GetReceivedReportDashboard => Base + "getreceivedreportdashboard";
        public string GetVisitReportCount => Base + "getvisitreportcount";
        public string GetReceivedReportCount => Base + "getreceivedreportcount";
        /// <summary>
        /// One slot, the page. The report and received report filters below take the same slot.
        /// </summary>
        public string GetVisitFilter => Base + "getvisitfilter?page={0}";
        public string GetReportsByFilter => Base + "getreportsbyfilter?page={0}";
        public string GetReceivedReportFilter => Base + "getreceivedreportfilter?page={0}";
        /// <summary>
        /// No slot, so any data for the new visit is not passed in the query string.
        /// </summary>
        public string CreateVisit => Base + "createvisit";
        public string GetVisitById => Base + "getvisitbyid?id={0}";
        public string GetMySalemans => Base + "getmysalemans";
        public string GetVisitTypes => Base + "getvisittypes";
        public string GetVisitReasons => Base + "getvisitreasons";
        /// <summary>
        /// One slot, the visit id. It is named id, while the histories route uses visitid.
        /// </summary>
        public string DeleteVisit => Base + "deletevisit?id={0}";
        public string UpdateReport => Base + "updatereport";
        public string ApproveReport => Base + "approvereport";
        public string RejectReport => Base + "rejectreport";
        public string GetVisitReportHistories => Base + "getvisitreporthistories?visitid={0}";
        public string UploadFileInVisit => Base + "uploadfileinvisit";
    }
}
