// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// SettingApiConfig: the app's latest version and release notes, the log-in screen's image, the user's app settings;
    /// LogApiConfig: the log files a device sends
    /// </summary>
    public static class SettingRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var config = new SettingApiConfig();

            app.MapApi("GET", config.GetAppInfo, false, store, request => ApiRoute.Json(store.AppInfo));
            app.MapApi("GET", config.GetLoginImage, false, store, request => ApiRoute.Json(new BackgroundImage { BackgroundImageUrl = store.AppInfo.LoginImageUrl }));
            app.MapApi("POST", config.UpdateUserAppSetting, true, store, request => UpdateUserAppSetting(store, request.User, request.Body<UserAppSettingDto>()));
            app.MapApi("POST", new LogApiConfig().SendLogs, false, store, request => ReceiveLogs(request.BodyText));
        }

        private static IResult UpdateUserAppSetting(Store store, Account account, UserAppSettingDto setting)
        {
            if (setting == null)
            {
                return Results.StatusCode(StatusCodes.Status400BadRequest);
            }

            lock (store.Lock)
            {
                account.User.WeightUnit = setting.WeightUnit;
                return ApiRoute.Json(true);
            }
        }

        /// <summary>
        /// The files of the multipart body (their names are printed, as the log store); false when there is none
        /// </summary>
        private static IResult ReceiveLogs(string body)
        {
            var names = Regex.Matches(body ?? string.Empty, @"filename=""?([^"";\r\n]+)").Select(x => x.Groups[1].Value).ToList();
            Console.WriteLine($"[logs] received {names.Count} file(s): {string.Join(", ", names)}");
            return ApiRoute.Json(names.Count > 0);
        }
    }
}
