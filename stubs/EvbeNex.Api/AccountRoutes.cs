using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// AccountApiConfig: log-in (username, phone with an SMS code, guest), token check, user info, logout, devices
    /// </summary>
    public static class AccountRoutes
    {
        private const int CodesPerDay = 5;
        private static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(5);

        public static void Map(WebApplication app, Store store)
        {
            var config = new AccountApiConfig();

            app.MapApi("POST", config.LoginByUsername, false, store, request => LoginByUsername(store, request.Args[0], request.Args[1]));
            app.MapApi("POST", config.RequestSendingOTP, false, store, request => RequestSendingOtp(store, request.Args[0]));
            app.MapApi("POST", config.LoginByPhone, false, store, request => LoginByPhone(store, request.Args[0], request.Args[1]));
            app.MapApi("GET", config.IsTokenValid, false, store, request => ApiRoute.Json(request.User != null && !request.User.Locked));
            app.MapApi("GET", config.GetUserInfo, true, store, request => ApiRoute.Json(request.User.User));
            app.MapApi("GET", config.Logout, false, store, request => Logout(store, request.Args[0]));
            app.MapApi("POST", config.RegisterDevice, true, store, request => RegisterDevice(store, request.User, request.Body<DeviceInfoDto>()));
            app.MapApi("POST", config.UnregisterDevice, false, store, request => UnregisterDevice(store, request.Body<DeviceInfoDto>()));
        }

        #region log-in

        /// <summary>
        /// 200 with the LoginResult; 404 for an unknown username or a wrong password; 403 when the account is locked
        /// </summary>
        private static IResult LoginByUsername(Store store, string username, string passwordHash)
        {
            lock (store.Lock)
            {
                var account = store.Users.FirstOrDefault(x => string.Equals(x.User.Username, username, StringComparison.OrdinalIgnoreCase));
                if (account == null || !string.Equals(account.PasswordHash, passwordHash, StringComparison.OrdinalIgnoreCase))
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                return LoginResultOf(store, account);
            }
        }

        /// <summary>
        /// Sends a 6-digit code to a known phone (printed on the console: the SMS gateway), at most 5 a day;
        /// the answer is a ResponseMessage whose Data is the VerifyUserAppAccountStatus
        /// </summary>
        private static IResult RequestSendingOtp(Store store, string phoneNumber)
        {
            lock (store.Lock)
            {
                if (string.IsNullOrWhiteSpace(phoneNumber))
                {
                    return Status(HttpStatusCode.BadRequest, VerifyUserAppAccountStatus.NullOrEmpty);
                }

                var account = store.Users.FirstOrDefault(x => x.User.PhoneNumber == phoneNumber);
                if (account == null)
                {
                    return Status(HttpStatusCode.NotFound, VerifyUserAppAccountStatus.NotFound);
                }

                if (account.Locked)
                {
                    return Status(HttpStatusCode.Forbidden, VerifyUserAppAccountStatus.AccountLocked);
                }

                if (!store.SentCodes.TryGetValue(phoneNumber, out var sent))
                {
                    sent = new SentCode();
                    store.SentCodes[phoneNumber] = sent;
                }

                sent.SentTimes.RemoveAll(x => x.Date != DateTime.Now.Date);
                if (sent.SentTimes.Count >= CodesPerDay)
                {
                    return Status(HttpStatusCode.TooManyRequests, VerifyUserAppAccountStatus.Limit);
                }

                sent.Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                sent.ExpiresAt = DateTime.Now + CodeLifetime;
                sent.SentTimes.Add(DateTime.Now);
                Console.WriteLine($"[SMS to {phoneNumber}] Your EvbeNex code is {sent.Code}");
                return Status(HttpStatusCode.OK, VerifyUserAppAccountStatus.Success);
            }
        }

        /// <summary>
        /// 200 with the LoginResult for the last code sent to the phone (used once) or the account's standing code;
        /// 404 for an unknown phone, 401 for a wrong or expired code, 403 when locked
        /// </summary>
        private static IResult LoginByPhone(Store store, string phoneNumber, string code)
        {
            lock (store.Lock)
            {
                var account = store.Users.FirstOrDefault(x => x.User.PhoneNumber == phoneNumber);
                if (account == null)
                {
                    return Results.StatusCode(StatusCodes.Status404NotFound);
                }

                var isStandingCode = account.StandingCode != null && account.StandingCode == code;
                if (!isStandingCode)
                {
                    if (!store.SentCodes.TryGetValue(phoneNumber, out var sent) || sent.Code == null || sent.Code != code || sent.ExpiresAt < DateTime.Now)
                    {
                        return Results.StatusCode(StatusCodes.Status401Unauthorized);
                    }

                    sent.Code = null;
                }

                return LoginResultOf(store, account);
            }
        }

        private static IResult LoginResultOf(Store store, Account account)
        {
            if (account.Locked)
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }

            return ApiRoute.Json(new LoginResult { User = account.User, AccessToken = store.IssueToken(account) });
        }

        private static IResult Status(HttpStatusCode statusCode, VerifyUserAppAccountStatus status)
            => ApiRoute.Json(new ResponseMessage(statusCode, statusCode == HttpStatusCode.OK ? null : status.ToString(), (int)status));

        #endregion

        #region session and devices

        /// <summary>
        /// Ends the session of the token given in the url
        /// </summary>
        private static IResult Logout(Store store, string token)
        {
            lock (store.Lock)
            {
                return ApiRoute.Json(token != null && store.Tokens.Remove(token));
            }
        }

        /// <summary>
        /// Keeps the device (push token, OS, app version, language) under the user; a device re-registered replaces its old entry
        /// </summary>
        private static IResult RegisterDevice(Store store, Account account, DeviceInfoDto device)
        {
            if (string.IsNullOrEmpty(device?.DeviceId))
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                store.Users.ForEach(x => x.Devices.RemoveAll(d => d.DeviceId == device.DeviceId));
                account.Devices.Add(device);
                return ApiRoute.Json(true);
            }
        }

        /// <summary>
        /// Forgets the device, whoever it was registered under (the app sends it while logging out)
        /// </summary>
        private static IResult UnregisterDevice(Store store, DeviceInfoDto device)
        {
            lock (store.Lock)
            {
                var removed = device?.DeviceId != null && store.Users.Sum(x => x.Devices.RemoveAll(d => d.DeviceId == device.DeviceId)) > 0;
                return ApiRoute.Json(removed);
            }
        }

        #endregion
    }
}
