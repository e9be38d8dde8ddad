/*
 * Fetches sales-volume figures, choosing the endpoint by the role of DataModel.CurrentUser. Each
 * method first resolves a URL from SalesVolumesApiConfig; a role with no matching endpoint gets a
 * freshly constructed empty result, and no request is sent. Otherwise the method posts the filter
 * as JSON or makes a GET, and deserializes the body only when CheckResponseStatus accepts the
 * response. DataModel.CurrentUser must be set before any call, because its Role is read first.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.Services
{
    public class SalesVolumesService : BaseService, ISalesVolumesService
    {
        private readonly SalesVolumesApiConfig _config;

        public SalesVolumesService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new SalesVolumesApiConfig();
        }

        public async Task<SalesVolumeDetails> GetSalesVolumesByFilter(SalesVolumeFilter filterData)
        {
            var salesVolumes = new SalesVolumeDetails();

            string url = "";
            // Customer and Sales each have their own details endpoint. Every other role returns
            // the empty SalesVolumeDetails at once.
            switch (DataModel.CurrentUser.Role)
            {
                case UserRole.Customer:
                    url = _config.GetSalesVolumeDetailsForCustomer;
                    break;
                case UserRole.Sales:
                    url = _config.GetSalesVolumeDetailsForSales;
                    break;
                default:
                    return salesVolumes;
            }

            var content = new StringContent(JsonHelper.Serialize(filterData), Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(url, content);

            // On rejection the method returns the empty SalesVolumeDetails created above rather
            // than null.
            if (CheckResponseStatus(response))
            {
                salesVolumes = JsonHelper.Deserialize<SalesVolumeDetails>(response.RawContent);
            }

            return salesVolumes;
        }

        /// <summary>
        /// Only Sales users get data here. Any other role, Customer included, gets an empty list
        /// without a request.
        /// </summary>
        public async Task<List<CustomerInfoSalesVolume>> GetCustomerInfoSalesVolumeByFilter(SalesVolumeFilter filterData)
        {
            var customerInfoSalesVolumes = new List<CustomerInfoSalesVolume>();

            string url = "";
            if (DataModel.CurrentUser.Role == UserRole.Sales)
            {
                url = _config.GetSalesVolumesByCustomerInfo;
            }
            else
            {
                return customerInfoSalesVolumes;
            }

            var content = new StringContent(JsonHelper.Serialize(filterData), Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(url, content);

            if (CheckResponseStatus(response))
            {
                customerInfoSalesVolumes = JsonHelper.Deserialize<List<CustomerInfoSalesVolume>>(response.RawContent);
            }

            return customerInfoSalesVolumes;
        }

        /// <summary>
        /// Returns the current-year total for Sales users only. Other roles get a default
        /// SalesVolumeTotal.
        /// </summary>
        public async Task<SalesVolumeTotal> GetSalesVolumeTotalOfCurrentYear()
        {
            var salesVolumeTotal = new SalesVolumeTotal();

            string url = "";
            if (DataModel.CurrentUser.Role == UserRole.Sales)
            {
                url = _config.GetSalesVolumeTotalOfCurrentYear;
            }
            else
            {
                return salesVolumeTotal;
            }

            var response = await ApiHelper.Get(url);

            if (CheckResponseStatus(response))
            {
                salesVolumeTotal = JsonHelper.Deserialize<SalesVolumeTotal>(response.RawContent);
            }

            return salesVolumeTotal;
        }

        /// <summary>
        /// Applies the same Sales-only gate. customerInfoId fills placeholder 0 of the template
        /// only after the role check passes.
        /// </summary>
        public async Task<SalesVolumeTotal> GetCustomerInfoLatestSalesVolumeOfCurrentYear(Guid customerInfoId)
        {
            var salesVolumeTotal = new SalesVolumeTotal();

            string url = "";
            if (DataModel.CurrentUser.Role == UserRole.Sales)
            {
                url = _config.GetCustomerInfoLatestSalesVolumeOfCurrentYear;
            }
            else
            {
                return salesVolumeTotal;
            }

            var response = await ApiHelper.Get(String.Format(url, customerInfoId));

            if (CheckResponseStatus(response))
            {
                salesVolumeTotal = JsonHelper.Deserialize<SalesVolumeTotal>(response.RawContent);
            }

            return salesVolumeTotal;
        }
    }
}
