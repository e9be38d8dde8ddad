using System.Net;
using System.Net.Http;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;

namespace EvbeNex.Core.DataModels.Responses
{
    /// <summary>
    /// The outcome of one request to the web api: how the network went, the http status and the raw body
    /// </summary>
    public class BaseResponse
    {
        public NetworkStatus NetworkStatus { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public string RawContent { get; set; }

        /// <summary>
        /// True when the request reached the server and it answered with a 2xx status
        /// </summary>
        public bool Success => NetworkStatus == NetworkStatus.Success && (int)StatusCode >= 200 && (int)StatusCode <= 299;

        public void ConstructFromResponse(HttpResponseMessage response)
        {
            StatusCode = response.StatusCode;
            RawContent = WebApiHelper.GetResponseByString(response);
        }
    }
}
