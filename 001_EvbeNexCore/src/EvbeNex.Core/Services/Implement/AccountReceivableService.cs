/*
 * Fetches accounts receivable from the web api, either all details or one page of them, and
 * deserializes the JSON. The paths come from an AccountReceivableApiConfig built in the
 * constructor. Both methods send their request through BaseService's ApiHelper and deserialize
 * only when CheckResponseStatus accepts the response.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Implement
{
    public class AccountReceivableService : BaseService, IAccountReceivableService
    {
        private readonly AccountReceivableApiConfig _config;

        public AccountReceivableService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new AccountReceivableApiConfig();
        }

        public async Task<List<AccountReceivableDetails>> GetAccountReceivableDetails()
        {
            // The list starts out empty, so a response that CheckResponseStatus rejects gives an
            // empty list rather than null.
            var details = new List<AccountReceivableDetails>();

            var response = await ApiHelper.Get(_config.GetDetails);

            if (CheckResponseStatus(response))
            {
                details = JsonHelper.Deserialize<List<AccountReceivableDetails>>(response.RawContent);
            }

            return details;
        }

        /// <summary>
        /// Pages by offset: from is where the page starts and count is how many items to get, so
        /// from 20 with count 10 asks for the third page of ten.
        /// </summary>
        public async Task<List<AccountReceivableDetails>> GetAccountReceivableByRange(Guid proUserId, int from, int count)
        {
            var accountReceivables = new List<AccountReceivableDetails>();

            // from and count are filled into the GetByRange path as its first and second format
            // arguments.
            var response = await ApiHelper.Get(string.Format(_config.GetByRange, from, count));

            if (CheckResponseStatus(response))
            {
                accountReceivables = JsonHelper.Deserialize<List<AccountReceivableDetails>>(response.RawContent);
            }

            return accountReceivables;
        }
    }
}
