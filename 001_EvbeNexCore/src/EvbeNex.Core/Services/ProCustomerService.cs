/*
 * Fetches pro-customer data from the endpoints in ProCustomerApiConfig through WebApiHelper.
 * GetAvailableNotificationCategories wraps its result in a ResponseMessage whose status code
 * reports the outcome and catches any exception. GetCustomerCodeDiscountDetails returns the bare
 * list instead and lets exceptions propagate. Both deserialize RawContent only after
 * CheckResponseStatus passes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class ProCustomerService : BaseService, IProCustomerService
    {
        private readonly ProCustomerApiConfig _config;

        public ProCustomerService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            this._config = new ProCustomerApiConfig();
        }

        public async Task<ResponseMessage<ProCustomerNotificationCategoriesDto>> GetAvailableNotificationCategories()
        {
            // The message starts as BadRequest with null Data; that is what is returned when the
            // status check fails.
            var responseMessage =
                new ResponseMessage<ProCustomerNotificationCategoriesDto>(HttpStatusCode.BadRequest, null, null);

            try
            {
                var response = await this.ApiHelper.Get(this._config.GetAvailableNotificationCategories);

                if (this.CheckResponseStatus(response))
                {
                    responseMessage.Data =
                        JsonHelper.Deserialize<ProCustomerNotificationCategoriesDto>(response.RawContent);

                    // OK is set only after Data deserializes, so an exception thrown by
                    // deserialization leaves Data null.
                    responseMessage.StatusCode = HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                // Any exception, from the request or from deserialization, becomes
                // InternalServerError instead of reaching the caller.
                responseMessage.StatusCode = HttpStatusCode.InternalServerError;
            }

            return responseMessage;
        }

        public async Task<List<CustomerCodeDiscountDetailsDto>> GetCustomerCodeDiscountDetails()
        {
            // default for a list type is null, so a failed check returns null rather than an empty
            // list.
            List<CustomerCodeDiscountDetailsDto>
                discountDetailsList = default(List<CustomerCodeDiscountDetailsDto>);

            BaseResponse response =
                await ApiHelper.Get(string.Format(_config.GetCustomerCodeDiscountDetailsList));

            if (CheckResponseStatus(response))
            {
                discountDetailsList =
                    JsonHelper.Deserialize<List<CustomerCodeDiscountDetailsDto>>(response.RawContent);
            }

            return discountDetailsList;
        }
    }
}
