/*
 * Wraps the product-code endpoints of the web API. Each method formats a URL template from
 * ProductCodeApiConfig, sends it through the ApiHelper inherited from BaseService, and
 * deserializes the raw JSON body with JsonHelper. The two GET methods pass the result through only
 * when both PreHandleResponse and response.Success accept the response, and yield null otherwise.
 * The two POST methods wrap the outcome in a ResponseMessage whose status code tells the caller
 * which of success, rejection or exception occurred. The only state is the config instance built
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using Newtonsoft.Json.Linq;
using StringContent = System.Net.Http.StringContent;

namespace EvbeNex.Core.Services
{
    public class ProductCodeService : BaseService, IProductCodeService
    {
        /// <summary>
        /// Holds the endpoint templates; it is created once in the constructor, and the methods
        /// below only read it.
        /// </summary>
        private readonly ProductCodeApiConfig _config;

        public ProductCodeService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new ProductCodeApiConfig();
        }

        /// <summary>
        /// Formats code and customerCodeId into placeholders 0 and 1 of the search template.
        /// Returns null, not an empty list, when either response check fails, so callers must
        /// null-check.
        /// </summary>
        public async Task<List<ProductCodeDto>> SearchProductCode(string code, Guid customerCodeId)
        {
            List<ProductCodeDto> productCodes = null;

            var response = await ApiHelper.Get(String.Format(_config.SearchProductCodes, code, customerCodeId));

            if (PreHandleResponse(response) && response.Success)
            {
                productCodes = JsonHelper.Deserialize<List<ProductCodeDto>>(response.RawContent);
            }

            return productCodes;
        }

        /// <summary>
        /// Follows the same flow as SearchProductCode, keyed by product id, and also returns null
        /// on failure.
        /// </summary>
        public async Task<List<ProductCodeDto>> GetProductCodesByProductId(Guid productId, Guid customerCodeId)
        {
            List<ProductCodeDto> productCodes = null;

            var response = await ApiHelper.Get(String.Format(_config.GetProductCodesByProductId, productId, customerCodeId));

            if (PreHandleResponse(response) && response.Success)
            {
                productCodes = JsonHelper.Deserialize<List<ProductCodeDto>>(response.RawContent);
            }

            return productCodes;
        }

        /// <summary>
        /// Posts the codes as a JSON array and returns the subset the server reports back. The
        /// envelope starts as BadRequest with an empty list, which is what the caller sees when
        /// CheckResponseStatus rejects the response. Any exception, including one from serializing
        /// or deserializing, sets InternalServerError and leaves Data as the empty list.
        /// </summary>
        public async Task<ResponseMessage<IEnumerable<string>>> GetUnSupportedProductCodesByCustomer(Guid customerCodeId, IEnumerable<string> productCodes)
        {
            var responseMessage = new ResponseMessage<IEnumerable<string>>(System.Net.HttpStatusCode.BadRequest, new List<string>());
            try
            {
                var content = new StringContent(JsonHelper.Serialize(productCodes), Encoding.UTF8, "application/json");
                var response = await ApiHelper.Post(String.Format(_config.GetUnSupportedProductCodesByCustomerCode, customerCodeId), content);
                if (CheckResponseStatus(response))
                {
                    responseMessage.Data = JsonHelper.Deserialize<IEnumerable<string>>(response.RawContent);
                    responseMessage.StatusCode = System.Net.HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                responseMessage.StatusCode = System.Net.HttpStatusCode.InternalServerError;
            }
            return responseMessage;
        }

        /// <summary>
        /// Uses the same envelope pattern for prices. Data defaults to an empty ProductCodePriceDto
        /// rather than null, and OK is set only after the body has deserialized.
        /// </summary>
        public async Task<ResponseMessage<ProductCodePriceDto>> GetProductCodePriceDto(IEnumerable<Guid> productCodeIds, string customerCode, Guid factoryId)
        {
            var responseMessage = new ResponseMessage<ProductCodePriceDto>(System.Net.HttpStatusCode.BadRequest, new ProductCodePriceDto());
            try
            {
                var content = new StringContent(JsonHelper.Serialize(productCodeIds), Encoding.UTF8, "application/json");
                var response = await ApiHelper.Post(String.Format(_config.GetProductCodePriceDto, customerCode, factoryId), content);
                if (CheckResponseStatus(response))
                {
                    responseMessage.Data = JsonHelper.Deserialize<ProductCodePriceDto>(response.RawContent);
                    responseMessage.StatusCode = System.Net.HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                responseMessage.StatusCode = System.Net.HttpStatusCode.InternalServerError;
            }
            return responseMessage;
        }
    }
}
