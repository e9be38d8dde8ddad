/*
 * Turns a server response into an account-verification status, preferring a code the server sends
 * in Data over the HTTP status.
 */
using System;
using System.Net;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Shared.Helpers
{
    public static class StatusHelper
    {
        /// <summary>
        /// Reads the account status the server put in Data (its number), or else derives it from the HTTP status code.
        /// </summary>
        public static VerifyUserAppAccountStatus ParserResponseMessage(this ResponseMessage response)
        {
            if (response == null)
            {
                return VerifyUserAppAccountStatus.InternalServerError;
            }

            // A numeric Data that matches a defined member wins over the HTTP status; for example
            // Data "6" gives Limit even with status OK, while an undefined number such as 99 falls
            // through to the switch.
            if (response.Data != null && int.TryParse(response.Data.ToString(), out var code)
                && Enum.IsDefined(typeof(VerifyUserAppAccountStatus), code))
            {
                return (VerifyUserAppAccountStatus)code;
            }

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    return VerifyUserAppAccountStatus.Success;
                case HttpStatusCode.NotFound:
                    return VerifyUserAppAccountStatus.NotFound;
                case HttpStatusCode.Conflict:
                    return VerifyUserAppAccountStatus.Conflict;
                // A null response returns the same status earlier, and so does every HTTP status
                // besides OK, NotFound and Conflict.
                default:
                    return VerifyUserAppAccountStatus.InternalServerError;
            }
        }
    }
}
