using EvbeNex.Core.Config;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;

namespace EvbeNex.Api
{
    /// <summary>
    /// SettingApiConfig: the app's latest version and release notes, the log-in screen's image
    /// </summary>
    public static class SettingRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var config = new SettingApiConfig();

            app.MapApi("GET", config.GetAppInfo, false, store, request => ApiRoute.Json(store.AppInfo));
            app.MapApi("GET", config.GetLoginImage, false, store, request => ApiRoute.Json(new BackgroundImage { BackgroundImageUrl = store.AppInfo.LoginImageUrl }));
        }
    }
}
