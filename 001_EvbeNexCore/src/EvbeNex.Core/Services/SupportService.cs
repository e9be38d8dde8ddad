/*
 * Sends support requests to the web API and reads them back by id, in pages, as counts per status
 * or through a posted filter, and updates a request's status or rating. Every call goes through
 * the inherited ApiHelper and is checked with PreHandleResponse and result.Success before its JSON
 * body is read. The three paged queries share one private helper and differ only in the URL
 * template they take from the SupportApiConfig built in the constructor. On failure, list queries
 * return an empty list, GetSupportsById an empty SupportRequest, SendSupportRequest null and the
 * two updates false.
 */
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System;
using System.Net.Http;
using System.Text;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.Services
{
    public class SupportService : BaseService, ISupportService
    {
        private SupportApiConfig _apiConfig;
        public SupportService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _apiConfig = new SupportApiConfig();
        }

        public async Task<SupportRequest> SendSupportRequest(SupportRequest request)
        {

            // The request goes out as a UTF-8 JSON body, and the object returned is deserialized
            // from the response rather than being the one passed in.
            var content = new StringContent(JsonHelper.Serialize(request), Encoding.UTF8, "application/json");

            var result = await ApiHelper.Post(_apiConfig.PostSupportRequest, content);

            if(PreHandleResponse(result) && result.Success)
            {
                return JsonHelper.Deserialize<SupportRequest>(result.RawContent);
            }

            return null;

        }

        /// <summary>
        /// Puts from and count into the given template as format arguments 0 and 1, so every paging
        /// template must use those two indexes; an empty list comes back when the call fails.
        /// </summary>
        private async Task<List<SupportRequest>> GetSupports(string apiLink, int from, int count)
        {
            var result = await ApiHelper.Get(string.Format(apiLink, from, count));
            var supportRequest = new List<SupportRequest>();
            if (PreHandleResponse(result) && result.Success)
            {
                supportRequest = JsonHelper.Deserialize<List<SupportRequest>>(result.RawContent);

            }
            return supportRequest;
        }


        public async Task<List<SupportRequest>> GetSupportsByRange(int from, int count)
        {
            return await GetSupports(_apiConfig.GetSupportsByRange, from, count);
        }

        public async Task<List<SupportRequest>> GetSupportsByCustomer(int from, int count)
        {
            return await GetSupports(_apiConfig.GetSupportsByCustomer, from, count);
        }

        public async Task<List<SupportRequest>> GetSupportsBySupporter(int from, int count)
        {
            return await GetSupports(_apiConfig.GetSupportsBySupporter, from, count);
        }


        public async Task<SupportRequest> GetSupportsById(Guid supportRequestId)
        {
            var result = await ApiHelper.Get(string.Format(_apiConfig.GetSupportById, supportRequestId));
            // This starts as an empty object rather than null, so a failed lookup still returns a
            // non-null SupportRequest, and callers cannot use null to detect "not found".
            var products = new SupportRequest();
            if (PreHandleResponse(result) && result.Success)
            {
                products = JsonHelper.Deserialize<SupportRequest>(result.RawContent);

            }
            return products;
        }

        public async Task<List<SupportRequestCountByStatus>> CountSupportsBySupportStatus()
        {
            var result = await ApiHelper.Get(_apiConfig.CountSupportsBySupportStatus);
            var supportRequestCountByStatuses = new List<SupportRequestCountByStatus>();
            if (PreHandleResponse(result) && result.Success)
            {
                supportRequestCountByStatuses = JsonHelper.Deserialize<List<SupportRequestCountByStatus>>(result.RawContent);

            }
            return supportRequestCountByStatuses;
        }

        public async Task<List<SupportRequest>> GetFilteredSupports(SupportRequestFilter supportRequestFilter)
        {
            var result = await ApiHelper.Post(_apiConfig.GetFilteredSupports, new StringContent(JsonHelper.Serialize(supportRequestFilter), Encoding.UTF8, "application/json"));
            var supportRequest = new List<SupportRequest>();
            if (PreHandleResponse(result) && result.Success)
            {
                supportRequest = JsonHelper.Deserialize<List<SupportRequest>>(result.RawContent);

            }
            return supportRequest;
        }

        public async Task<bool> UpdateQuestionStatus(Guid questionId, SupportStatus supportStatus, string answerContent = null)
        {
            // The status enum is sent as its integer value and a null answer as an empty escaped
            // string, which makes answerContent optional; the result reports only whether the call
            // succeeded and reads no body.
            var result = await ApiHelper.Post(string.Format(_apiConfig.UpdateQuestionStatus, questionId, (int)supportStatus, Uri.EscapeDataString(answerContent ?? string.Empty)), null);
           return PreHandleResponse(result) && result.Success;
        }

        public async Task<bool> UpdateQuestionRating(Guid questionId, int vote)
        {
            var result = await ApiHelper.Post(string.Format(_apiConfig.UpdateQuestionRating, questionId, vote), null);
            return PreHandleResponse(result) && result.Success;
        }
    }
}
