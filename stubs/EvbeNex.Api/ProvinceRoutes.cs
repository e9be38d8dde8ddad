// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// ProvinceApiConfig: the provinces (locations) of each country, from Seed/Provinces.json
    /// </summary>
    public static class ProvinceRoutes
    {
        public static void Map(WebApplication app, Store store, Dictionary<Country, List<Location>> provinces)
        {
            var config = new ProvinceApiConfig();

            app.MapApi("GET", config.GetAll, false, store, request => ApiRoute.Json(request.User == null
                ? provinces.Values.SelectMany(x => x).ToList()
                : provinces[request.User.User.Country]));
            app.MapApi("GET", config.Get, false, store, request =>
            {
                var location = Guid.TryParse(request.Args[0], out var id) ? Find(provinces, id) : null;
                return location == null ? Results.StatusCode(StatusCodes.Status404NotFound) : ApiRoute.Json(location);
            });
        }

        public static Location Find(Dictionary<Country, List<Location>> provinces, Guid id)
            => provinces.Values.SelectMany(x => x).FirstOrDefault(x => x.Id == id);
    }
}
