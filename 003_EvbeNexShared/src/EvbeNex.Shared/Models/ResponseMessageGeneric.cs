/*
 * Typed counterpart of ResponseMessage; here data is the second, required argument and
 * errorMessage comes last, the reverse of the untyped constructor's order.
 */
using System.Net;

namespace EvbeNex.Shared.Models
{
    public class ResponseMessage<T>
    {
        public HttpStatusCode StatusCode { get; set; }

        public string ErrorMessage { get; set; }

        public T Data { get; set; }

        public ResponseMessage(HttpStatusCode statusCode, T data, string errorMessage = null)
        {
            StatusCode = statusCode;
            ErrorMessage = errorMessage;
            Data = data;
        }
    }
}
