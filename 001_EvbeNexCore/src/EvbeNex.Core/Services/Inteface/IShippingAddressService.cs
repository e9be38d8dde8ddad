/*
 * Async contract for DeliveryAddress records: listing, adding from raw address text with the
 * created record returned, and removal by id that reports only a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IShippingAddressService
    {
        Task<List<DeliveryAddress>> GetShippingAddresses();

        Task<DeliveryAddress> AddAddress(string address);

        Task<bool> RemoveAddress(Guid addressId);
    }
}
