/*
 * Sends HTTP requests to a base API address, through one HttpClient whose default headers carry an
 * API version derived from the app version. Get, Post, Put and Delete all go through SendRequest,
 * which checks connectivity first and turns timeouts and other errors into a NetworkStatus on a
 * BaseResponse rather than letting them propagate. PostBigString takes a separate HttpWebRequest
 * path but copies the client's default headers, maps failures the same way, and also reads the
 * body of HTTP error responses.
 */
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers.Interface;
using MvvmCross;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace EvbeNex.Core.Helpers
{
    public class WebApiHelper
    {
        readonly string _baseApi;
        readonly INetworkHelper _networkHelper;
        readonly HttpClient _session;

        public WebApiHelper()
        {
            // An EVBENEX_API_URL environment value replaces the default base. JoinUrl adds no
            // separator, so the default base's trailing slash is what divides it from a relative
            // path such as api/items.
            _baseApi = Environment.GetEnvironmentVariable("EVBENEX_API_URL") ?? "https://cms.example/";
            _networkHelper = Mvx.IoCProvider.Resolve<INetworkHelper>();
            // Exceeding this many seconds cancels the request with an OperationCanceledException,
            // which SendRequest reports as NetworkStatus.Timeout.
            _session = new HttpClient { Timeout = TimeSpan.FromSeconds(ConstVariables.ServiceTimeOut) };
            // Set once here so every request from this instance carries X-version.
            AddApiVersionToHeader();
        }

        private void AddApiVersionToHeader()
        {
            var appVersion = Mvx.IoCProvider.Resolve<IVersionHelper>().GetVersion();
            var apiVersion = GetApiVersionFromAppVersion(appVersion);
            UpdateHeader("X-version", apiVersion);
        }

        public static string GetResponseByString(HttpResponseMessage resp)
        {

            // .Result blocks the calling thread until the body has been read.
            return resp.Content.ReadAsStringAsync().Result;
        }

        public void UpdateHeader(string key, string value)
        {
            // Removing first turns this into a replace; Add alone would append a second value
            // under the same key.
            RemoveHeader(key);
            _session.DefaultRequestHeaders.Add(key, value);
        }

        public void RemoveHeader(string key)
        {
            if (_session.DefaultRequestHeaders.Contains(key))
            {
                _session.DefaultRequestHeaders.Remove(key);
            }
        }

        public async Task<BaseResponse> Get(string url)
        {
            return await SendRequest(RequestMethod.Get, url).ConfigureAwait(false);
        }

        public async Task<BaseResponse> Post(string url, HttpContent content = null)
        {
            return await SendRequest(RequestMethod.Post, url, content).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes postData as a UTF-8 body through HttpWebRequest instead of the shared HttpClient,
        /// so the client's Timeout does not apply here.
        /// </summary>
        public async Task<BaseResponse> PostBigString(string url, string postData, string contentType)
        {
            var response = new BaseResponse { NetworkStatus = NetworkStatus.Success };
            if (!_networkHelper.IsConnected)
            {
                response.NetworkStatus = NetworkStatus.NoWifi;
                return response;
            }

            url = JoinUrl(url);
            var request = WebRequest.CreateHttp(url);
            request.Method = "POST";
            request.ContentType = contentType;

            // UpdateHeader keeps one value per key, so copying the first value carries every
            // default header, including X-version, onto this request.
            foreach (var defaultHeader in _session.DefaultRequestHeaders)
            {
                request.Headers[defaultHeader.Key] = defaultHeader.Value.FirstOrDefault();
            }

            try
            {
                using (var inputOutStream = await request.GetRequestStreamAsync())
                {
                    var postBytes = Encoding.UTF8.GetBytes(postData);
                    inputOutStream.Write(postBytes, 0, postBytes.Length);
                }

                // An HTTP error status makes GetResponseAsync throw a WebException; the filtered
                // catch below still fills StatusCode and RawContent from the error response
                // instead of reporting NetworkStatus.Exception.
                using (var webResponse = await request.GetResponseAsync())
                using (var responseStream = webResponse.GetResponseStream())
                using (var reader = new System.IO.StreamReader(responseStream))
                {
                    response.StatusCode = ((HttpWebResponse)webResponse).StatusCode;
                    response.RawContent = reader.ReadToEnd();
                }
            }
            catch (OperationCanceledException)
            {
                Mvx.IoCProvider.Resolve<ILogHelper>().Log($"Time out when sending request: {url}, Body: {postData}\r\n");
                response.NetworkStatus = NetworkStatus.Timeout;
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse errorResponse)
            {
                using (errorResponse)
                using (var reader = new System.IO.StreamReader(errorResponse.GetResponseStream()))
                {
                    response.StatusCode = errorResponse.StatusCode;
                    response.RawContent = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // WebExceptions without an HTTP response, such as connection failures, and any
                // other error end up here.
                Mvx.IoCProvider.Resolve<ILogHelper>().Log($"Error when sending request: {url}, Error: {ex.Message}\r\n");
                response.NetworkStatus = NetworkStatus.Exception;
            }
            return response;
        }

        public async Task<BaseResponse> Put(string url, HttpContent content)
        {
            return await SendRequest(RequestMethod.Put, url, content).ConfigureAwait(false);
        }

        public async Task<BaseResponse> Delete(string url)
        {
            return await SendRequest(RequestMethod.Delete, url).ConfigureAwait(false);
        }

        public string GetApiVersionFromAppVersion(string appVersion)
        {
            // For 2.3.1 the last dot is at index 3, giving 2.3; a version with no dot logs an
            // error and yields an empty X-version value.
            var indexOfLastDot = appVersion.LastIndexOf('.');
            if (indexOfLastDot == -1)
            {
                Mvx.IoCProvider.Resolve<ILogHelper>().Log($"Error when get ApiVersion from AppVersion {appVersion}: Can not find the index of '.' from AppVersion\r\n");
                return string.Empty;
            }

            return appVersion.Substring(0, indexOfLastDot);
        }

        private string JoinUrl(string url)
        {
            return $"{_baseApi}{url}";
        }

        private async Task<BaseResponse> SendRequest(RequestMethod method, string url, HttpContent content = null)
        {
            var fullUrl = JoinUrl(url);
            var response = new BaseResponse { NetworkStatus = NetworkStatus.Success };

            // Offline, no request is sent and NoWifi is the only value set on the response.
            if (!_networkHelper.IsConnected)
            {
                response.NetworkStatus = NetworkStatus.NoWifi;
                return response;
            }

            try
            {
                HttpResponseMessage httpResponseMessage = null;
                switch (method)
                {
                    case RequestMethod.Get:
                        httpResponseMessage = await _session.GetAsync(fullUrl).ConfigureAwait(false);
                        break;
                    case RequestMethod.Post:
                        httpResponseMessage = await _session.PostAsync(fullUrl, content).ConfigureAwait(false);
                        break;
                    case RequestMethod.Put:
                        httpResponseMessage = await _session.PutAsync(fullUrl, content).ConfigureAwait(false);
                        break;
                    case RequestMethod.Delete:
                        httpResponseMessage = await _session.DeleteAsync(fullUrl).ConfigureAwait(false);
                        break;
                    default:
                        // This throw is caught by the general handler below, so an unsupported
                        // method returns NetworkStatus.Exception.
                        throw new Exception($"Request method {method.ToString()} is not supported");
                }
                // HttpClient does not throw on error statuses, so those responses reach
                // ConstructFromResponse like successful ones.
                response.ConstructFromResponse(httpResponseMessage);
            }
            catch (OperationCanceledException)
            {
                // Get and Delete pass no content; otherwise the body is read back synchronously
                // for the log.
                if (content != null)
                {
                    Mvx.IoCProvider.Resolve<ILogHelper>().Log($"Time out when sending request: {fullUrl}, Body: {content.ReadAsStringAsync().Result}\r\n");
                }
                else
                {
                    Mvx.IoCProvider.Resolve<ILogHelper>().Log($"Time out when sending request: {fullUrl}\r\n");
                }
                response.NetworkStatus = NetworkStatus.Timeout;
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogHelper>().Log($"Error when sending request: {fullUrl}, Error: {ex.Message}\r\n");
                response.NetworkStatus = NetworkStatus.Exception;
            }
            return response;
        }

    }
}
