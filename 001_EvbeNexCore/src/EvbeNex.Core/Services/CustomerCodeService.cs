/*
 * Fetches the signed-in user's customer codes, with or without archival ones. The first method
 * wraps the list in a ResponseMessage whose status separates the outcomes; the second returns the
 * bare list.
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
    public class CustomerCodeService : BaseService, ICustomerCodeService
    {
        private readonly CustomerCodeApiConfig _config;

        public CustomerCodeService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new CustomerCodeApiConfig();
        }

        /// <summary>
        /// Starts as BadRequest with an empty list, so a failed check returns exactly that. Success
        /// replaces Data and sets OK. Any exception sets InternalServerError while keeping whatever
        /// Data held at that point.
        /// </summary>
        public async Task<ResponseMessage<List<BaseCustomerCodeDto>>> GetCustomerCodesOfUser()
        {
            var responseMessage = new ResponseMessage<List<BaseCustomerCodeDto>>(HttpStatusCode.BadRequest, new List<BaseCustomerCodeDto>(), null);
            try
            {
                var response = await ApiHelper.Get(_config.GetCustomerCodesOfUser);

                if (CheckResponseStatus(response))
                {
                    // If the body deserializes to null, Data becomes null while the status still
                    // turns OK.
                    responseMessage.Data = Helpers.Static.JsonHelper.Deserialize<List<BaseCustomerCodeDto>>(response.RawContent);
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
        /// Returns an empty list on a failed check. Exceptions from the request are not caught
        /// here, and a null deserialization result is returned as null.
        /// </summary>
        public async Task<List<BaseCustomerCodeDto>> GetCustomerCodesOfUserIncludingArchival()
        {
            var customerCodes = new List<BaseCustomerCodeDto>();

            var response = await ApiHelper.Get(_config.GetCustomerCodesOfUserIncludingArchival);

            if (CheckResponseStatus(response))
            {
                customerCodes = Helpers.Static.JsonHelper.Deserialize<List<BaseCustomerCodeDto>>(response.RawContent);
            }

            return customerCodes;
        }
    }
}
