/*
 * Reads and updates promotions and customer files through the PromotionApiConfig endpoints. The
 * range and unread-count queries return a ResponseMessage that starts as BadRequest, becomes OK
 * once a body is deserialized, and becomes InternalServerError on any exception. The status-update
 * methods return a bool that is true only when PreHandleResponse and response.Success both accept
 * the response. The single-item getters return null when PreHandleResponse rejects the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using Newtonsoft.Json;

namespace EvbeNex.Core.Services
{
    public class PromotionService : BaseService, IPromotionService
    {
        private readonly PromotionApiConfig _config;

        public PromotionService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new PromotionApiConfig();
        }

        /// <summary>
        /// Formats from and count into the GetByRange template. The list is re-sorted newest first
        /// by CreatedTime, so CreatedTime values T1 &lt; T2 come back as T2, T1. A null body stays
        /// null through the ?. operator, leaving Data null with status OK.
        /// </summary>
        public async Task<ResponseMessage<List<Promotion>>> GetPromotionByRange(Guid proUserId, int from, int count)
        {
            var responseMessage = new ResponseMessage<List<Promotion>>(HttpStatusCode.BadRequest, new List<Promotion>());
            try
            {
                var response = await ApiHelper.Get(string.Format(_config.GetByRange, from, count));
                PreHandleResponse(response);
                if (PreHandleResponse(response))
                {
                    var promotions = JsonHelper.Deserialize<List<Promotion>>(response.RawContent);
                    promotions = promotions?.OrderByDescending(m => m.CreatedTime).ToList();
                    responseMessage.Data = promotions;
                    responseMessage.StatusCode = HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                responseMessage.StatusCode = HttpStatusCode.InternalServerError;
            }
            return responseMessage;
        }

        /// <summary>
        /// Data defaults to 0, so a failed call reports zero unread alongside a non-OK status.
        /// Callers need to check StatusCode before trusting the count.
        /// </summary>
        public async Task<ResponseMessage<int>> GetUnreadTopic()
        {
            var responseMessage = new ResponseMessage<int>(HttpStatusCode.BadRequest, 0);
            try
            {
                var response = await ApiHelper.Get(_config.TotalUnread);
                if (PreHandleResponse(response))
                {
                    int total = JsonHelper.Deserialize<int>(response.RawContent);
                    responseMessage.Data = total;
                    responseMessage.StatusCode = HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                responseMessage.StatusCode = HttpStatusCode.InternalServerError;
            }
            return responseMessage;
        }

        /// <summary>
        /// Formats promotionId into the UpdateStatus template and reports success only when both
        /// response checks pass.
        /// </summary>
        public async Task<bool> UpdatePromotionStatus(Guid proUserId, Guid promotionId)
        {
            var response = await ApiHelper.Post(String.Format(_config.UpdateStatus, promotionId));
            return PreHandleResponse(response) && response.Success;
        }

        /// <summary>
        /// customerFileId and termId fill placeholders 0 and 1 of the template.
        /// </summary>
        public async Task<bool> UpdateCustomerFileStatus(Guid customerFileId, Guid termId)
        {
            var response = await ApiHelper.Post(String.Format(_config.UpdateCustomerFileStatus, customerFileId, termId));
            return PreHandleResponse(response) && response.Success;
        }

        public async Task<bool> ConfirmReveiceFile(Guid customerFileId, Guid proUserId)
        {
            var response = await ApiHelper.Post(String.Format(_config.ConfirmReveiceFile, customerFileId));
            return PreHandleResponse(response) && response.Success;
        }

        /// <summary>
        /// GetById and GetCustomerFileById both deserialize into Promotion and return null when
        /// PreHandleResponse rejects the response.
        /// </summary>
        public async Task<Promotion> GetById(Guid id)
        {
            var response = await ApiHelper.Get(String.Format(_config.GetById, id));
            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<Promotion>(response.RawContent);
            }

            return null;
        }

        public async Task<Promotion> GetCustomerFileById(Guid id)
        {
            var response = await ApiHelper.Get(String.Format(_config.GetCustomerFileById, id));
            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<Promotion>(response.RawContent);
            }

            return null;
        }

        /// <summary>
        /// Fetches the latest discount terms and returns null on rejection.
        /// </summary>
        public async Task<DiscountDeptTaCs> GetLatestDiscountDeptTaCs()
        {
            var response = await ApiHelper.Get(_config.GetDeptDiscountTaCs);
            if (PreHandleResponse(response))
            {
                return JsonHelper.Deserialize<DiscountDeptTaCs>(response.RawContent);
            }

            return null;
        }
    }
}
