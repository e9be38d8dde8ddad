/*
 * Wraps three shipping-address web API calls: listing, adding and removing addresses. Each method
 * builds its URL from the templates in the one ShippingAddressApiConfig created in the constructor
 * and sends it through the inherited ApiHelper. The JSON body is read only when PreHandleResponse
 * and result.Success both pass; otherwise the method returns null or false.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class ShippingAddressService : BaseService, IShippingAddressService
    {
        private readonly ShippingAddressApiConfig _config;
        public ShippingAddressService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new ShippingAddressApiConfig();
        }

        public async Task<List<DeliveryAddress>> GetShippingAddresses()
        {
            var result = await ApiHelper.Get(_config.GetAddresses);

            List<DeliveryAddress> deliveryAddresses = null;
            if (PreHandleResponse(result) && result.Success)
            {
                deliveryAddresses = JsonHelper.Deserialize<List<DeliveryAddress>>(result.RawContent);

            }
            return deliveryAddresses;
        }

        public async Task<DeliveryAddress> AddAddress(string address)
        {
            // A null address is sent as an empty string, and escaping keeps spaces and reserved
            // characters from breaking the URL, so "Flat 2 & 3" becomes "Flat%202%20%26%203".
            var result = await ApiHelper.Post(string.Format(_config.AddAddress, Uri.EscapeDataString(address ?? string.Empty)), null);
            DeliveryAddress deliveryAddress = null;
            if (PreHandleResponse(result) && result.Success)
            {
                deliveryAddress = JsonHelper.Deserialize<DeliveryAddress>(result.RawContent);

            }
            return deliveryAddress;
        }

        public async Task<bool> RemoveAddress(Guid addressId)
        {
            var result = await ApiHelper.Put(string.Format(_config.RemoveAddress, addressId), null);
            var isSucessful = false;
            if (PreHandleResponse(result) && result.Success)
            {
                // The JSON boolean in the body decides the result, so a call that succeeds but
                // returns false still reports false.
                isSucessful = JsonHelper.Deserialize<bool>(result.RawContent);

            }
            return isSucessful;
        }
    }
}
