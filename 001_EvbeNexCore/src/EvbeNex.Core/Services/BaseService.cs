/*
 * Common base for the API services, holding the shared data model and HTTP helper and the checks
 * that gate reading a response body. PreHandleResponse reports transport failures and unauthorized
 * answers through DataModel events. CheckResponseStatus adds the response's own success flag.
 */
using System.Net.Http;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.DataModels.Responses;
using System.Net;
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Services
{
    public abstract class BaseService
    {
        protected IDataModel DataModel { get; }
        protected WebApiHelper ApiHelper { get; }

        public BaseService(IDataModel dataModel, WebApiHelper apiHelper)
        {
            DataModel = dataModel;
            ApiHelper = apiHelper;
        }

        /// <summary>
        /// Returns false after RaiseNetworkError on a network failure. It also returns false after
        /// RaiseUnauthorizedAccessed on a 401, including when no user is set. A 401 is let through
        /// for a user with the fixed phone number or the username Guest, and every other status
        /// returns true, so callers still need to check Success.
        /// </summary>
        public bool PreHandleResponse(BaseResponse response)
        {
            if(response.NetworkStatus != NetworkStatus.Success)
            {
                DataModel.RaiseNetworkError(response.NetworkStatus);
                return false;
            }

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                if (DataModel.CurrentUser?.PhoneNumber != "0000000000" && DataModel.CurrentUser?.Username != "Guest")
                {
                    DataModel.RaiseUnauthorizedAccessed();
                    return false;
                }
            }

            return true;
        }

        public bool CheckResponseStatus(BaseResponse response)
        {
            return PreHandleResponse(response) && response.Success;
        }
    }
}
