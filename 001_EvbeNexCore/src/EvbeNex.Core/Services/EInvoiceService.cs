/*
 * Loads a range of e-invoices and sorts it newest first by IssuedDate.
 */
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services
{
    public class EInvoiceService : BaseService, IEInvoiceService
    {
        private readonly EInvoiceApiConfig _config;
        public EInvoiceService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new EInvoiceApiConfig();
        }

        /// <summary>
        /// from and count fill the endpoint template in that order. Returns an empty list when the
        /// checks fail, and null when the body deserializes to null, since the ?. skips sorting.
        /// </summary>
        public async Task<List<EInvoiceDto>> GetEInvoiceByRange(Guid proUserId,int from, int count)
        {
            var eInvoices = new List<EInvoiceDto>();
            var response = await ApiHelper.Get(string.Format(_config.GetByRange,from,count));

            if (CheckResponseStatus(response))
            {
                eInvoices = Helpers.Static.JsonHelper.Deserialize<List<EInvoiceDto>>(response.RawContent);
                eInvoices = eInvoices?.OrderByDescending(e => e.IssuedDate).ToList();
            }

            return eInvoices;
        }
    }
}
