/*
 * Untyped result envelope that pairs an HTTP status with an optional error message and payload;
 * both optional arguments default to null.
 */
using System.Net;

namespace EvbeNex.Shared.Models
{
    public class ResponseMessage
    {
        public HttpStatusCode StatusCode { get; set; }

        public string ErrorMessage { get; set; }

        public object Data { get; set; }

        public ResponseMessage(HttpStatusCode statusCode, string errorMessage = null, object data = null)
        {
            StatusCode = statusCode;
            ErrorMessage = errorMessage;
            Data = data;
        }
    }
}
