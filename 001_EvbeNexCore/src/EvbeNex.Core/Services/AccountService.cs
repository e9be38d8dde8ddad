/*
 * Wraps the account endpoints of the web API: phone-code and username logins, registration,
 * password change and reset, logout, device registration for notifications, and user profile and
 * permission queries. Every request goes through the shared ApiHelper. Many results first pass
 * BaseService.PreHandleResponse or CheckResponseStatus, which raise network or unauthorized events
 * on the shared DataModel before any body is read. A successful login stores the access token both
 * in the ApiHelper AccessToken header and in DataModel, and later calls carry that header; Logout
 * clears both. Several methods block on .Result or start background tasks they do not await, so
 * their effects can land after the method returns.
 */
using System;
using System.Net.Http;
using System.Text;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross;
using System.Threading.Tasks;
using EvbeNex.Core.Customs.Interface;

namespace EvbeNex.Core.Services
{
    public class AccountService : BaseService, IAccountService
    {
        private readonly AccountApiConfig _config;
        private readonly IVersionHelper _versionHelper;
        private readonly INotificationHelper _notificationHelper;
        private readonly ILogHelper _logHelper;
        private readonly IMd5Helper _md5Helper;
        /// <summary>
        /// True when the current user's phone number equals the fixed value also checked in
        /// BaseService.PreHandleResponse; a null CurrentUser gives false. RegisterDeviceIfNeeded
        /// skips registration when this is true.
        /// </summary>
        private bool _isLoginAsGuest => DataModel.CurrentUser?.PhoneNumber == "0000000000";

        public AccountService(WebApiHelper apiHelper, IDataModel dataModel, INotificationHelper notificationHelper, IVersionHelper versionHelper, ILogHelper logHelper, IMd5Helper md5Helper) : base(dataModel, apiHelper)
        {
            // Endpoint addresses come from a new AccountApiConfig; several are string.Format
            // templates filled with call arguments.
            _config = new AccountApiConfig();
            _notificationHelper = notificationHelper;
            _versionHelper = versionHelper;
            _logHelper = logHelper;
            _md5Helper = md5Helper;
        }

        /// <summary>
        /// Falls back to ProRequestStatus.Normal when the response fails the BaseService checks, so
        /// a failed call looks the same to the caller as a Normal status.
        /// </summary>
        public async Task<ProRequestStatus> GetUserAppProStatus()
        {
            var proStatus = ProRequestStatus.Normal;
            var response = await ApiHelper.Get(_config.GetUserAppProStatus);
            if (CheckResponseStatus(response))
            {
                proStatus = JsonHelper.Deserialize<ProRequestStatus>(response.RawContent);
            }
            return proStatus;
        }

        /// <summary>
        /// The request and the local sign-out run on a background task that is not awaited, so the
        /// method returns before CurrentUser and Token are cleared. The response is not inspected;
        /// clearing happens once the request completes.
        /// </summary>
        public void Logout(string token)
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    var response = ApiHelper.Get(string.Format(_config.Logout, token)).Result;

                    // Removing the AccessToken header keeps later requests from carrying the old
                    // token.
                    ApiHelper.UpdateHeader("AccessToken", null);
                    DataModel.CurrentUser = null;
                    DataModel.Token = null;
                });
            }
            catch(AggregateException)
            {

            }
        }

        /// <summary>
        /// Blocks on the request. When the server answers successfully its boolean body decides; on
        /// a network failure or unsuccessful response it falls back to whether a token is held
        /// locally, so an offline user with a stored token counts as valid.
        /// </summary>
        public bool IsTokenValid()
        {
            var response = ApiHelper.Get(string.Format(_config.IsTokenValid)).Result;

            if (response.NetworkStatus == NetworkStatus.Success && response.Success)
            {
                return JsonHelper.Deserialize<bool>(response.RawContent);
            }
            else
            {
                return DataModel.Token != null;
            }
        }

        /// <summary>
        /// Sends the user as JSON with PUT and blocks on the result. On success the response body,
        /// not the argument, becomes DataModel.CurrentUser and is pushed to IAppDataLoader; a null
        /// body still returns Success and leaves local state unchanged.
        /// </summary>
        public ApiStatus UpdateUser(UserDto user)
        {
            var content = new StringContent(JsonHelper.Serialize(user), Encoding.UTF8, "application/json");
            var response = ApiHelper.Put(_config.Update, content).Result;
            if (PreHandleResponse(response) && response.Success)
            {
                var responseUser = JsonHelper.Deserialize<UserDto>(response.RawContent);
                if(responseUser != null)
                {
                    // Users with role BelowDealer are deserialized a second time as
                    // CustomerAppUserDto, a type assignable to UserDto, so the stored user keeps
                    // that type's extra fields.
                    if (responseUser.Role == UserRole.BelowDealer)
                        responseUser = JsonHelper.Deserialize<CustomerAppUserDto>(response.RawContent);

                    DataModel.CurrentUser = responseUser;
                    Mvx.IoCProvider.Resolve<IAppDataLoader>().UpdateCurrentUser(responseUser);
                }
                return ApiStatus.Success;
            }
            return ApiStatus.Fail;
        }

        /// <summary>
        /// Posts the device token, name and OS type on a background task without waiting or reading
        /// the response, so the caller cannot learn whether the server removed the device.
        /// </summary>
        public void UnregisterDevice()
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    var deviceInfoDto = new DeviceInfoDto
                    {
                        DeviceId = _notificationHelper.DeviceToken,
                        DeviceName = _notificationHelper.DeviceName,
                        OsType = _notificationHelper.OsType
                    };
                    var content = new StringContent(JsonHelper.Serialize(deviceInfoDto), Encoding.UTF8, "application/json");
                    var response = ApiHelper.Post(_config.UnregisterDevice, content).Result;
                });
            }
            catch (AggregateException)
            {

            }
        }

        /// <summary>
        /// True only when the request reached the server and it reported success. PreHandleResponse
        /// is not called here, so no network or unauthorized events are raised.
        /// </summary>
        public async Task<bool> UpdateNotificationSetting(bool newNewsValue, bool newProductValue, bool warningValue)
        {
            var setting = new NotificationSetting
            {
                NewsNotificationEnabled = newNewsValue,
                ProductNotificationEnabled = newProductValue,
                WarningNotificationEnabled = warningValue,
            };
            var content = new StringContent(JsonHelper.Serialize(setting), Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(_config.UpdateNotificationSetting, content);
            return response.NetworkStatus == NetworkStatus.Success && response.Success;
        }

        /// <summary>
        /// Posts with no body. PreHandleResponse already requires NetworkStatus.Success, so the
        /// second check repeats it.
        /// </summary>
        public async Task<bool> ChangeLanguage()
        {
            var response = await ApiHelper.Post(_config.ChangLanguage);
            return PreHandleResponse(response) && response.NetworkStatus == NetworkStatus.Success && response.Success;
        }

        /// <summary>
        /// False on any failed check as well as when the server answers false; short-circuiting
        /// means the body is read only after the response passes PreHandleResponse and Success.
        /// </summary>
        public async Task<bool> GetAllowOrder()
        {
            var response = await ApiHelper.Get(string.Format(_config.GetAllowOrder));
            return PreHandleResponse(response) && response.Success && JsonHelper.Deserialize<bool>(response.RawContent);
        }

        /// <summary>
        /// Same pattern as GetAllowOrder, against the sales order permission endpoint.
        /// </summary>
        public async Task<bool> GetSalesManageOrdersPermission()
        {
            var response = await ApiHelper.Get(string.Format(_config.GetSalesManageOrdersPermission));
            return PreHandleResponse(response) && response.Success && JsonHelper.Deserialize<bool>(response.RawContent);
        }

        /// <summary>
        /// Returns the server's ResponseMessage body after the BaseService checks. When they fail,
        /// or an AggregateException escapes the await, it returns a locally built
        /// InternalServerError message with null payload.
        /// </summary>
        public async Task<ResponseMessage> RegisterByPhoneNumber(string phoneNumber)
        {
            try
            {
                var response = await ApiHelper.Post(string.Format(_config.RegisterByPhoneNumber, phoneNumber));
                if (PreHandleResponse(response))
                {
                    return JsonHelper.Deserialize<ResponseMessage>(response.RawContent);
                }
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
            catch (AggregateException)
            {
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
        }

        /// <summary>
        /// Text fields are URL-escaped before going into the template, with a null phone number or
        /// full name becoming an empty string. Username and email have no null fallback, and
        /// Uri.EscapeDataString throws on null, so they must be non-null. The password is sent as
        /// its IMd5Helper hash.
        /// </summary>
        public async Task<ResponseMessage> RegisterByUsername(string phoneNumber, string username, string email, string password, string fullName)
        {
            try
            {
                var response = await ApiHelper.Post(string.Format(_config.RegisterByUsername, Uri.EscapeDataString(phoneNumber ?? string.Empty),
                    Uri.EscapeDataString(username), Uri.EscapeDataString(email), _md5Helper.HashMd5(password), Uri.EscapeDataString(fullName ?? string.Empty)));
                if (PreHandleResponse(response))
                {
                    return JsonHelper.Deserialize<ResponseMessage>(response.RawContent);
                }
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
            catch (AggregateException)
            {
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
        }

        /// <summary>
        /// Both passwords are hashed by IMd5Helper before sending, matching how LoginByUsername and
        /// CreatePassword send passwords.
        /// </summary>
        public async Task<ResponseMessage> ChangePassword(string currentPassword, string newPassword)
        {
            try
            {
                var data = new ChangePasswordDto
                {
                    NewPassword = _md5Helper.HashMd5(newPassword),
                    CurrentPassword = _md5Helper.HashMd5(currentPassword)
                };
                var content = new StringContent(JsonHelper.Serialize(data), Encoding.UTF8, "application/json");
                var response = await ApiHelper.Post(_config.ChangePassword, content);
                if (PreHandleResponse(response))
                {
                    return JsonHelper.Deserialize<ResponseMessage>(response.RawContent);
                }
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
            catch (AggregateException)
            {
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
        }

        /// <summary>
        /// Returns the status to the caller without raising a DataModel event, whereas
        /// LoginByUserPhoneNumber reports the same result through DataModel.RaiseLoginStatus.
        /// </summary>
        public async Task<AccountStatus> LoginByGuestPhoneNumber(string phoneNumber, string confirmedCode)
        {
            return await LoginByPhoneNumber(phoneNumber, confirmedCode);
        }

        public async Task LoginByUserPhoneNumber(string phoneNumber, string confirmedCode)
        {
            var result = await LoginByPhoneNumber(phoneNumber, confirmedCode);
            DataModel.RaiseLoginStatus(result);
        }

        /// <summary>
        /// Shared by both phone logins. GetAccountStatus turns the HTTP outcome into a status. Only
        /// Success calls OnLoginSuccess, which stores the token and user, so any other status
        /// leaves the previous session state untouched.
        /// </summary>
        private async Task<AccountStatus> LoginByPhoneNumber(string phoneNumber, string confirmedCode)
        {
            try
            {
                var response = await ApiHelper.Post(string.Format(_config.LoginByPhone, phoneNumber, confirmedCode));
                var status = GetAccountStatus(response);
                if (status == AccountStatus.Success)
                    OnLoginSuccess(response.RawContent);
                return status;
            }
            catch (AggregateException)
            {
                return AccountStatus.Failed;
            }
        }

        /// <summary>
        /// The username is escaped and the password MD5-hashed into the URL template. Success is
        /// then handled exactly as in phone login.
        /// </summary>
        public async Task<AccountStatus> LoginByUsername(string username, string password)
        {
            try
            {
                var response = await ApiHelper.Post(string.Format(_config.LoginByUsername, Uri.EscapeDataString(username), _md5Helper.HashMd5(password)));
                var status = GetAccountStatus(response);
                if (status == AccountStatus.Success)
                    OnLoginSuccess(response.RawContent);
                return status;
            }
            catch (AggregateException)
            {
                return AccountStatus.Failed;
            }
        }

        /// <summary>
        /// Needs both PreHandleResponse and NetworkStatus.Success, the latter already implied. A
        /// 401 for a user that PreHandleResponse lets through is still deserialized as a
        /// ResponseMessage.
        /// </summary>
        public async Task<ResponseMessage> RequestSendingOTP(string phoneNumber)
        {
            var result = await ApiHelper.Post(string.Format(_config.RequestSendingOTP, phoneNumber));
            if (PreHandleResponse(result) && result.NetworkStatus == NetworkStatus.Success)
            {
                return JsonHelper.Deserialize<ResponseMessage>(result.RawContent);
            }
            return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
        }

        /// <summary>
        /// Catches every exception, not only AggregateException, so a null username or email, or
        /// any request error, becomes AccountStatus.Failed.
        /// </summary>
        public async Task<AccountStatus> RequestForgotPasswordOTP(string username, string email)
        {
            try
            {
                var result = await ApiHelper.Post(string.Format(_config.RequestForgotPasswordOTP, Uri.EscapeDataString(username), Uri.EscapeDataString(email)));
                return GetAccountStatus(result);
            }
            catch (Exception)
            {
                return AccountStatus.Failed;
            }
        }

        /// <summary>
        /// Maps the HTTP code through GetAccountStatus. This method and the other reset steps skip
        /// PreHandleResponse, so network failures and 401s raise no DataModel events.
        /// </summary>
        public async Task<AccountStatus> CreatePassword(string username, string password)
        {
            try
            {
                var result = await ApiHelper.Post(string.Format(_config.CreatePassword, Uri.EscapeDataString(username), _md5Helper.HashMd5(password)));
                return GetAccountStatus(result);
            }
            catch (Exception)
            {
                return AccountStatus.Failed;
            }
        }

        /// <summary>
        /// All three values are escaped. The caller interprets the mapped status, for example
        /// NotFound for a 404.
        /// </summary>
        public async Task<AccountStatus> CheckValidForgotPasswordVerificationCode(string username, string email, string verificationCode)
        {
            try
            {
                var response = await ApiHelper.Post(string.Format(_config.CheckValidForgotPasswordVerificationCode,
                    Uri.EscapeDataString(username), Uri.EscapeDataString(email), Uri.EscapeDataString(verificationCode)));
                return GetAccountStatus(response);
            }
            catch (Exception)
            {
                return AccountStatus.Failed;
            }
        }

        /// <summary>
        /// Any network failure is Failed. Otherwise 200 and 201 are Success, 403 is UserLocked, 404
        /// is NotFound, 401 is Unauthorized and 408 is RequestTimeout. Every other code, e.g. 500,
        /// falls to Failed.
        /// </summary>
        private AccountStatus GetAccountStatus(BaseResponse response)
        {
            if (response.NetworkStatus != NetworkStatus.Success)
                return AccountStatus.Failed;
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                case System.Net.HttpStatusCode.Created:
                    return AccountStatus.Success;
                case System.Net.HttpStatusCode.Forbidden:
                    return AccountStatus.UserLocked;
                case System.Net.HttpStatusCode.NotFound:
                    return AccountStatus.NotFound;
                case System.Net.HttpStatusCode.Unauthorized:
                    return AccountStatus.Unauthorized;
                case System.Net.HttpStatusCode.RequestTimeout:
                    return AccountStatus.RequestTimeout;
                default:
                    return AccountStatus.Failed;
            }
        }

        /// <summary>
        /// If the body deserializes to null, no login state is stored, yet the caller has already
        /// been given Success.
        /// </summary>
        private void OnLoginSuccess(string rawContent)
        {
            var loginResult = JsonHelper.Deserialize<LoginResult>(rawContent);
            if (loginResult != null)
                InitLoggedInData(loginResult);
        }

        /// <summary>
        /// Order matters: CurrentUser is set before it is read for the notification flags and
        /// country, so loginResult.User must be non-null.
        /// </summary>
        private void InitLoggedInData(LoginResult loginResult)
        {
            ApiHelper.UpdateHeader("AccessToken", loginResult.AccessToken);
            DataModel.CurrentUser = loginResult.User;
            DataModel.Token = loginResult.AccessToken;
            DataModel.WarningNotificationEnabled = DataModel.CurrentUser.WarningNotificationEnabled;
            DataModel.ProductNotificationEnabled = DataModel.CurrentUser.ProductNotificationEnabled;
            DataModel.NewsNotificationEnabled = DataModel.CurrentUser.NewsNotificationEnabled;

            // The user's country selects the view-model mappings before the data loader is
            // updated.
            Mvx.IoCProvider.Resolve<INavigationService>().SetViewModelMappingByCountry(DataModel.CurrentUser.Country);
            Mvx.IoCProvider.Resolve<IAppDataLoader>().UpdateCurrentUser(loginResult.User);
            Mvx.IoCProvider.Resolve<IAppDataLoader>().UpdateDeviceId(Mvx.IoCProvider.Resolve<IDeviceInfo>().DeviceId);
            // Records the already-launched flag as true through IStorageHelper once a login
            // succeeds.
            Mvx.IoCProvider.Resolve<IStorageHelper>().SaveIsAppAlreadyLaunchedOnce(true);
        }

        /// <summary>
        /// Skips guests and devices with an empty notification token. Otherwise it registers when
        /// no version has been recorded yet, or when CompareVersion ranks the running version above
        /// the last recorded one.
        /// </summary>
        public void RegisterDeviceIfNeeded()
        {
            var deviceInfoDto = CreateDeviceInfoDto();
            if (_isLoginAsGuest || string.IsNullOrEmpty(deviceInfoDto.DeviceId)) return;
            if (string.IsNullOrEmpty(DataModel.LatestUpdatedAppVersion) ||
                VersionHelper.CompareVersion(deviceInfoDto.Version, DataModel.LatestUpdatedAppVersion) > 0)
            {
                _logHelper.Log($"DeviceHelper - SendDeviceInfoToDatabase with Version = {deviceInfoDto.Version} and DeviceId = {deviceInfoDto.DeviceId}");
                SendDeviceInfoToServer(deviceInfoDto);
            }
        }

        /// <summary>
        /// Runs on a background task that is not awaited. LatestUpdatedAppVersion is updated only
        /// after a successful response, so after a failure the next RegisterDeviceIfNeeded call
        /// tries again.
        /// </summary>
        private void SendDeviceInfoToServer(DeviceInfoDto deviceInfoDto)
        {
            Task.Factory.StartNew(async () =>
            {
                var content = new StringContent(JsonHelper.Serialize(deviceInfoDto), Encoding.UTF8, "application/json");
                var response = await ApiHelper.Post(_config.RegisterDevice, content);
                if (CheckResponseStatus(response))
                {
                    DataModel.LatestUpdatedAppVersion = deviceInfoDto.Version;
                }
            });
        }

        /// <summary>
        /// DeviceId is the notification helper's DeviceToken; OS and app versions come from
        /// IVersionHelper, language from DataModel.
        /// </summary>
        private DeviceInfoDto CreateDeviceInfoDto()
        {
            return new DeviceInfoDto
            {
                DeviceId = _notificationHelper.DeviceToken,
                DeviceName = _notificationHelper.DeviceName,
                OsType = _notificationHelper.OsType,
                OsVersion = _versionHelper.GetOsVersion(),
                Language = DataModel.Language,
                Version = _versionHelper.GetVersion()
            };
        }

        /// <summary>
        /// Checks only response.Success, not PreHandleResponse, so failures raise no network or
        /// unauthorized events. Returns null on failure; otherwise it stores the user in DataModel
        /// and IAppDataLoader.
        /// </summary>
        public async Task<UserDto> GetUserInfo()
        {
            var response = await ApiHelper.Get(string.Format(_config.GetUserInfo));
            UserDto userDto = null;
            if (response.Success)
            {
                userDto = JsonHelper.Deserialize<UserDto>(response.RawContent);
                if (userDto != null)
                {
                    DataModel.CurrentUser = userDto;
                    Mvx.IoCProvider.Resolve<IAppDataLoader>().UpdateCurrentUser(userDto);
                }
            }

            return userDto;
        }

        /// <summary>
        /// Sends a GET to the delete endpoint and returns the server's ResponseMessage, or a
        /// locally built InternalServerError message when the checks fail or an AggregateException
        /// escapes.
        /// </summary>
        public async Task<ResponseMessage> DeleteAccount()
        {
            try
            {
                var response = await ApiHelper.Get(string.Format(_config.DeleteAccount));
                if (PreHandleResponse(response))
                {
                    return JsonHelper.Deserialize<ResponseMessage>(response.RawContent);
                }
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
            catch (AggregateException)
            {
                return new ResponseMessage(System.Net.HttpStatusCode.InternalServerError, null, null);
            }
        }
    }
}
