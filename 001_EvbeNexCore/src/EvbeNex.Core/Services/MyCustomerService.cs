/*
 * Keeps the customer collection held by the data model in step with a web API. It pages customer
 * lists into that collection, adds or replaces a customer after a successful save and removes one
 * after a successful delete. The other calls only fetch data (one customer, a search result,
 * brands, tags, all customers of the sales staff) and return it without touching the collection.
 * Each call builds a URL from a format string in MyCustomerApiConfig, sends it through the base
 * class's ApiHelper, checks the response with a base-class method and deserializes RawContent with
 * JsonHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class MyCustomerService : BaseService, IMyCustomerService
    {
        #region Fields

        /// <summary>
        /// Holds the URL format strings and is created once in the constructor.
        /// </summary>
        private MyCustomerApiConfig _config;

        /// <summary>
        /// Kept here so MyCustomers can reach the data model's collection, which is an
        /// ObservableCollection and so raises change notifications for every add, remove and insert
        /// below.
        /// </summary>
        private IDataModel _dataModel;

        #endregion

        #region Contructor

        public MyCustomerService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            this._dataModel = dataModel;
            this._config = new MyCustomerApiConfig();
        }

        #endregion

        #region Properties

        private System.Collections.ObjectModel.ObservableCollection<CustomerInfoDto> MyCustomers
            => this._dataModel.MyCustomers;

        #endregion

        #region Methods

        #region Implement IMyCustomerService interface

        public async Task<bool> GetMyCustomerListFirst(MyCustomerFilterResponse filterRespones)
        {
            return await this.GetMyCustomerList(filterRespones, 0);
        }

        public async Task<bool> GetMyCustomerListNext(MyCustomerFilterResponse filterRespones)
        {
            // Uses the number of customers already loaded as the offset: with 20 in the
            // collection, the request starts at offset 20. Duplicates skipped during loading are
            // not added, so they do not count toward the offset.
            return await this.GetMyCustomerList(filterRespones, this.MyCustomers.Count);
        }

        /// <summary>
        /// Posts the filter as JSON with the offset placed into the URL; when the check fails it
        /// returns false and leaves the collection as it was.
        /// </summary>
        private async Task<bool> GetMyCustomerList(MyCustomerFilterResponse filterRespones, int offset)
        {
            StringContent json = new StringContent(JsonHelper.Serialize(filterRespones), Encoding.UTF8,
                "application/json");

            BaseResponse response =
                await this.ApiHelper.Post(string.Format(this._config.GetMyCustomerList, offset), json);

            if (!this.CheckResponseStatus(response))
            {
                return false;
            }

            List<CustomerInfoDto> newLoadedCustomers =
                JsonHelper.Deserialize<List<CustomerInfoDto>>(response.RawContent);

            // Only a first page (offset 0) clears the collection, and only after the response has
            // passed the check, so a failed reload keeps the old list.
            if (offset == 0)
            {
                this.MyCustomers.Clear();
            }

            foreach (var customer in newLoadedCustomers)
            {
                // Skips any customer whose Id is already present, which keeps Ids unique when
                // pages overlap; the lookup scans the whole collection for each new item.
                if (!this.MyCustomers.Any(c => c.Id == customer.Id))
                {
                    this.MyCustomers.Add(customer);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns Failed when the response check fails and otherwise the status the server sent;
        /// the local collection changes only on Success.
        /// </summary>
        public async Task<SaveMyCustomerStatus> SaveMyCustomer(CustomerInfoDto customerInfo)
        {
            var json = new StringContent(JsonHelper.Serialize(customerInfo), Encoding.UTF8,
                "application/json");

            BaseResponse response = await this.ApiHelper.Post(this._config.SaveMyCustomer, json);

            if (!CheckResponseStatus(response))
            {
                return SaveMyCustomerStatus.Failed;
            }

            var result = JsonHelper.Deserialize<SaveMyCustomerStatus>(response.RawContent);

            if (result != SaveMyCustomerStatus.Success)
            {
                return result;
            }

            CustomerInfoDto myCustomer = MyCustomers.FirstOrDefault(c => c.Id == customerInfo.Id);

            // A customer who is not yet in the list is appended at the end.
            if (myCustomer == null)
            {
                MyCustomers.Add(customerInfo);
            }
            else
            {
                // The saved object replaces the old entry but takes over its SalesVolumesQuantity,
                // so that value comes from the loaded list rather than from the caller's object.
                customerInfo.SalesVolumesQuantity = myCustomer.SalesVolumesQuantity;

                // The index is read before the removal so the replacement goes back to the same
                // position: an entry at index 3 is removed and customerInfo is inserted at index
                // 3.
                int myCustomerIndex = MyCustomers.IndexOf(myCustomer);
                _dataModel.MyCustomers.Remove(myCustomer);
                _dataModel.MyCustomers.Insert(myCustomerIndex, customerInfo);
            }

            return result;
        }

        public async Task<DeleteCustomerStatus> DeletePotentialCustomer(Guid customerId)
        {
            BaseResponse response =
                await this.ApiHelper.Post(string.Format(this._config.DeletePotentialCustomer, customerId), null);

            // Unlike SaveMyCustomer, this checks PreHandleResponse together with response.Success
            // and reports a failure as Error.
            if (!PreHandleResponse(response) || !response.Success)
            {
                return DeleteCustomerStatus.Error;
            }

            var result = JsonHelper.Deserialize<DeleteCustomerStatus>(response.RawContent);

            if (result != DeleteCustomerStatus.Success)
            {
                return result;
            }

            CustomerInfoDto potentialCustomer = this.MyCustomers.FirstOrDefault(c => c.Id == customerId);

            // A customer who is not loaded locally is not treated as an error, and Success is
            // still returned.
            if (potentialCustomer != null)
            {
                this.MyCustomers.Remove(potentialCustomer);
            }

            return DeleteCustomerStatus.Success;
        }

        public async Task<CustomerInfoDto> GetCustomerInfo(Guid customerId)
        {
            // Returns null when the response is rejected or not successful.
            var response = await ApiHelper.Get(string.Format(_config.GetMyCustomerInfo, customerId));

            return !PreHandleResponse(response) || !response.Success
                ? null
                : JsonHelper.Deserialize<CustomerInfoDto>(response.RawContent);
        }

        public async Task<List<ShortCustomer>> SearchCustomers(string nameOrCode, bool isManager)
        {
            // A null search text becomes an empty string and is escaped before it goes into the
            // URL. A failure returns an empty list, not null.
            var response =
                await ApiHelper.Get(string.Format(_config.SearchMyCustomer, Uri.EscapeDataString(nameOrCode ?? string.Empty), isManager));

            return !PreHandleResponse(response) || !response.Success
                ? new List<ShortCustomer>()
                : JsonHelper.Deserialize<List<ShortCustomer>>(response.RawContent);
        }

        public async Task<List<Brand>> GetBrandsOfSaleStaff()
        {
            var response = await ApiHelper.Get(_config.GetBrandsOfSaleStaff);

            // Brands, and tags below, return null on failure, unlike SearchCustomers.
            return !PreHandleResponse(response) || !response.Success
                ? null
                : JsonHelper.Deserialize<List<Brand>>(response.RawContent);
        }

        public async Task<List<string>> GetAllAvailableTags()
        {
            BaseResponse response = await ApiHelper.Get(_config.GetAllTags);

            return !PreHandleResponse(response) || !response.Success
                ? null
                : JsonHelper.Deserialize<List<string>>(response.RawContent);
        }

        public async Task<List<BaseCustomerInfoDto>> GetAllCustomersOfCurrentSalesStaff()
        {
            // Starts as an empty list so a failed check returns an empty list rather than null.
            var allCustomersOfCurrentSalesStaff = new List<BaseCustomerInfoDto>();

            BaseResponse response =
                await ApiHelper.Get(string.Format(_config.GetAllCustomersOfSalesStaff));

            if (CheckResponseStatus(response))
            {
                allCustomersOfCurrentSalesStaff =
                    JsonHelper.Deserialize<List<BaseCustomerInfoDto>>(response.RawContent);
            }

            return allCustomersOfCurrentSalesStaff;
        }

        #endregion

        #endregion
    }
}
