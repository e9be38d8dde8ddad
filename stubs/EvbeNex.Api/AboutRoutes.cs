// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System.Collections.Generic;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;

namespace EvbeNex.Api
{
    /// <summary>
    /// AboutApiConfig and HotlineConfig: the About screen's contact details and the hotline, per country (the user's;
    /// Viet Nam without a user); the latest version and its notes are the store's AppInfo
    /// </summary>
    public static class AboutRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            var data = Store.LoadSeed<Dictionary<Country, CountryContact>>("About");

            app.MapApi("GET", new AboutApiConfig().GetAboutInfo, false, store, request =>
            {
                lock (store.Lock)
                {
                    var about = data[CountryOf(request)].About;
                    about.LatestVersion = store.AppInfo.AppVersion;
                    about.ReleaseNotes = store.AppInfo.ReleaseNotes;
                    return ApiRoute.Json(about);
                }
            });
            app.MapApi("GET", new HotlineConfig().GetHotlineNumber, false, store, request => ApiRoute.Json(data[CountryOf(request)].Hotline));
        }

        private static Country CountryOf(ApiRequest request) => request.User?.User.Country ?? Country.VN;
    }

    public class CountryContact
    {
        public AboutInformation About { get; set; }

        public string Hotline { get; set; }
    }
}
