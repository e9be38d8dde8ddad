/*
 * Wraps the visit and report web API for the app: each method builds a URL from VisitApiConfig,
 * sends a GET or a JSON POST through ApiHelper, and deserializes RawContent with JsonHelper. Every
 * call first passes the response to PreHandleResponse; result.Success is checked only when that
 * returns true (short-circuit &&), and only then is the body read. Failure results differ by
 * method: dashboards, filters, counts, details and histories return null; salesmen, visit types
 * and reasons return empty lists; the create, delete, update, approve and reject calls return
 * Guid.Empty.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class VisitReportService : BaseService, IVisitReportService
    {
        /// <summary>
        /// Endpoint templates are created here per service instance rather than injected, so every
        /// instance reads the same config values.
        /// </summary>
        private readonly VisitApiConfig _config;
        public VisitReportService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new VisitApiConfig();
        }

        /// <summary>
        /// Returns null on any failed or rejected response, so callers must check for null before
        /// using the list.
        /// </summary>
        public async Task<List<ShortVisit>> GetVisitDashboard()
        {
            var result = await ApiHelper.Get(_config.GetVisitDashborad);
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<ShortVisit>>(result.RawContent);

            }
            return null;
        }

        public async Task<List<ShortVisit>> GetReportDashboard()
        {
            var result = await ApiHelper.Get(_config.GetReportDashboard);
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<ShortVisit>>(result.RawContent);

            }
            return null;
        }

        /// <summary>
        /// string.Format with no arguments leaves the URL as is only if it has no {0}-style
        /// placeholders; an unescaped placeholder would throw a FormatException here.
        /// </summary>
        public async Task<VisitReportCount> GetVisitReportCount(VisitFilter visitFilter)
        {
            var result = await ApiHelper.Post(string.Format(_config.GetVisitReportCount), new StringContent(JsonHelper.Serialize(visitFilter), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<VisitReportCount>(result.RawContent);
            }

            return null;
        }

        /// <summary>
        /// The page number fills the first placeholder of the GetVisitFilter template, while the
        /// filter criteria travel in the JSON body.
        /// </summary>
        public async Task<List<ShortVisit>> GetVisitFilter(int page, VisitFilter visitFilter)
        {
            var result = await ApiHelper.Post(string.Format(_config.GetVisitFilter, page), new StringContent(JsonHelper.Serialize(visitFilter), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<ShortVisit>>(result.RawContent);

            }
            return null;
        }


        /// <summary>
        /// Same request shape as GetVisitFilter, but sent to the reports endpoint.
        /// </summary>
        public async Task<List<ShortVisit>> GetReportsFilter(int page, VisitFilter visitFilter)
        {
            var result = await ApiHelper.Post(string.Format(_config.GetReportsByFilter, page), new StringContent(JsonHelper.Serialize(visitFilter), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<ShortVisit>>(result.RawContent);

            }

            return null;
           
        }

        /// <summary>
        /// The server's reply body is deserialized as the new visit's Guid. Guid.Empty means the
        /// call failed, so callers compare against it.
        /// </summary>
        public async Task<Guid> CreateVisit(Shared.Models.Visit model)
        {
            Guid visitId = Guid.Empty;
            var result = await ApiHelper.Post(_config.CreateVisit, new StringContent(JsonHelper.Serialize(model), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                visitId = JsonHelper.Deserialize<Guid>(result.RawContent);

            }
            return visitId;
        }

        public async Task<VisitResponse> GetVisitById(Guid id)
        {
            // The id is formatted by its default Guid form (hyphenated 32 hex digits) into the URL
            // template.
            var result = await ApiHelper.Get(string.Format(_config.GetVisitById, id));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<VisitResponse>(result.RawContent);

            }

            return null;
        }

        /// <summary>
        /// An empty list on failure means callers cannot tell a failed call from having no
        /// salesmen.
        /// </summary>
        public async Task<List<MySaleMansResponse>> GetMySaleMans()
        {
            var result = await ApiHelper.Get(_config.GetMySalemans);
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<MySaleMansResponse>>(result.RawContent);

            }
            return new List<MySaleMansResponse>();
        }

        /// <summary>
        /// As with GetMySaleMans, failure yields an empty list, not null.
        /// </summary>
        public async Task<List<VisitType>> GetVisitType()
        {
            var result = await ApiHelper.Get(string.Format(_config.GetVisitTypes));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<VisitType>>(result.RawContent);

            }
            return new List<VisitType>();
        }

        public async Task<List<VisitReason>> GetVisitReason()
        {
            var result = await ApiHelper.Get(string.Format(_config.GetVisitReasons));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<VisitReason>>(result.RawContent);

            }
            return new List<VisitReason>();
        }

        public async Task<Guid> DeleteVisit(Guid id)
        {

            Guid visitId = Guid.Empty;
            // The POST has no body; the visit id is carried only in the URL, and the reply is read
            // as the affected visit's Guid.
            var result = await ApiHelper.Post(string.Format(_config.DeleteVisit, id), null);
            if (PreHandleResponse(result) && result.Success)
            {
                visitId = JsonHelper.Deserialize<Guid>(result.RawContent);

            }
            return visitId;
        }

        public async Task<Guid> UpdateReport(Shared.Models.Visit model)
        {
            Guid visitId = Guid.Empty;
            // Unlike the other POSTs, the serialized visit goes to PostBigString as a raw string
            // with its media type rather than as StringContent.
            var result = await ApiHelper.PostBigString(_config.UpdateReport, JsonHelper.Serialize(model), "application/json");
            if (PreHandleResponse(result) && result.Success)
            {
                visitId = JsonHelper.Deserialize<Guid>(result.RawContent);

            }
            return visitId;
        }

        /// <summary>
        /// ApproveReport and RejectReport send the same VisitFeedback payload and differ only in
        /// the endpoint; both return Guid.Empty on failure.
        /// </summary>
        public async Task<Guid> ApproveReport(VisitFeedback model)
        {
            Guid visitId = Guid.Empty;
            var result = await ApiHelper.Post(_config.ApproveReport, new StringContent(JsonHelper.Serialize(model), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                visitId = JsonHelper.Deserialize<Guid>(result.RawContent);

            }
            return visitId;
        }

        public async Task<Guid> RejectReport(VisitFeedback model)
        {
            Guid visitId = Guid.Empty;
            var result = await ApiHelper.Post(_config.RejectReport, new StringContent(JsonHelper.Serialize(model), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                visitId = JsonHelper.Deserialize<Guid>(result.RawContent);

            }
            return visitId;
        }

        /// <summary>
        /// The three "Received" methods mirror the report dashboard, count and filter calls but
        /// target the received-report endpoints, with the same null-on-failure results.
        /// </summary>
        public async Task<List<ShortVisit>> GetReceivedReportDashboard()
        {
            var result = await ApiHelper.Get(_config.GetReceivedReportDashboard);
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<ShortVisit>>(result.RawContent);

            }
            return null;
        }

        public async Task<VisitReportCount> GetReceivedReportCount(VisitFilter visitFilter)
        {
            var result = await ApiHelper.Post(string.Format(_config.GetReceivedReportCount), new StringContent(JsonHelper.Serialize(visitFilter), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<VisitReportCount>(result.RawContent);
            }

            return null;
        }

        public async Task<List<ShortVisit>> GetReceivedReportFilter(int page, VisitFilter visitFilter)
        {
            var result = await ApiHelper.Post(string.Format(_config.GetReceivedReportFilter, page), new StringContent(JsonHelper.Serialize(visitFilter), Encoding.UTF8, "application/json"));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<ShortVisit>>(result.RawContent);

            }
            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when the history request fails.
        /// </summary>
        public async Task<List<VisitReportHistory>> GetVisitReportHistories(Guid visitId)
        {
            var result = await ApiHelper.Get(string.Format(_config.GetVisitReportHistories, visitId));
            if (PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<List<VisitReportHistory>>(result.RawContent);

            }

            return null;
        }
    }
}
