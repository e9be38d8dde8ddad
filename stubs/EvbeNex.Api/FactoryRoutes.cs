// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Config;
using EvbeNex.Shared.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace EvbeNex.Api
{
    /// <summary>
    /// FactoryApiConfig: the factories (taking areas) a customer code may order from
    /// </summary>
    public static class FactoryRoutes
    {
        public static void Map(WebApplication app, Store store, List<Factory> factories, List<CustomerCode> codes)
        {
            var config = new FactoryApiConfig();

            app.MapApi("POST", config.GetFactoriesBasedOnCustomerCodeId, true, store, request =>
            {
                lock (store.Lock)
                {
                    var code = Guid.TryParse(request.Args[0], out var id) ? codes.FirstOrDefault(x => x.Code.Id == id) : null;
                    if (code == null || !(code.IsOwner(request.User) || code.IsManagedBy(request.User)))
                    {
                        return Results.StatusCode(StatusCodes.Status404NotFound);
                    }

                    return ApiRoute.Json(factories.Where(x => code.FactoryIds.Contains(x.Dto.Id)).Select(x => x.Dto).ToList());
                }
            });
        }
    }

    /// <summary>
    /// A factory with its hotlines
    /// </summary>
    public class Factory
    {
        public FactoryDto Dto { get; set; }

        public List<FactoryHotlineDto> Hotlines { get; set; } = new List<FactoryHotlineDto>();
    }
}
