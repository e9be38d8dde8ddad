/*
 * Fetches a customer code's factories from a web API and returns them in a response message whose
 * status code reports success, a rejected call or a caught exception.
 */
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services
{
    public class FactoryService : BaseService, IFactoryService
    {
        private readonly FactoryApiConfig _config;
        public FactoryService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new FactoryApiConfig();
        }

        public async Task<ResponseMessage<List<FactoryDto>>> GetFactoriesBasedOnCustomerCodeId(Guid customerCodeId)
        {
            // Defaults to BadRequest with an empty list, so a response that fails the status check
            // returns this rather than null data.
            var responseMessage = new ResponseMessage<List<FactoryDto>>(HttpStatusCode.BadRequest, new List<FactoryDto>(), null);
            try
            {
                // The customer code id is formatted into the configured endpoint string.
                var response = await ApiHelper.Post(string.Format(_config.GetFactoriesBasedOnCustomerCodeId, customerCodeId));

                if (CheckResponseStatus(response))
                {
                    responseMessage.Data = Helpers.Static.JsonHelper.Deserialize<List<FactoryDto>>(response.RawContent);
                    responseMessage.StatusCode = HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                // Data keeps the empty list, because a throw during the call or deserialization
                // happens before it is replaced.
                responseMessage.StatusCode = HttpStatusCode.InternalServerError;
            }
            return responseMessage;
        }
    }
}
