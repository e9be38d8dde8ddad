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
    /// ShippingAddressApiConfig: each user's saved delivery addresses
    /// </summary>
    public static class ShippingAddressRoutes
    {
        public static void Map(WebApplication app, Store store, List<UserAddress> addresses)
        {
            var config = new ShippingAddressApiConfig();

            app.MapApi("GET", config.GetAddresses, true, store, request =>
            {
                lock (store.Lock)
                {
                    return ApiRoute.Json(addresses.Where(x => x.UserId == request.User.User.Id).Select(x => x.Address).ToList());
                }
            });

            app.MapApi("POST", config.AddAddress, true, store, request =>
            {
                if (string.IsNullOrWhiteSpace(request.Args[0]))
                {
                    return Results.StatusCode(StatusCodes.Status400BadRequest);
                }

                lock (store.Lock)
                {
                    var added = new UserAddress { UserId = request.User.User.Id, Address = new DeliveryAddress { Id = Guid.NewGuid(), Address = request.Args[0].Trim() } };
                    addresses.Add(added);
                    return ApiRoute.Json(added.Address);
                }
            });

            app.MapApi("PUT", config.RemoveAddress, true, store, request =>
            {
                lock (store.Lock)
                {
                    var removed = Guid.TryParse(request.Args[0], out var id)
                        && addresses.RemoveAll(x => x.UserId == request.User.User.Id && x.Address.Id == id) > 0;
                    return removed ? ApiRoute.Json(true) : Results.StatusCode(StatusCodes.Status404NotFound);
                }
            });
        }
    }

    public class UserAddress
    {
        public Guid UserId { get; set; }

        public DeliveryAddress Address { get; set; }
    }
}
