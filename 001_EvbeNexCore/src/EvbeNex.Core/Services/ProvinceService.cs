/*
 * Looks up provinces as Location records through the ProvinceApiConfig endpoints. GetById returns
 * null, and GetAll an empty list, when PreHandleResponse or response.Success fails.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services
{
    public class ProvinceService : BaseService, IProvinceService
    {
        private ProvinceApiConfig _config;

        public ProvinceService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new ProvinceApiConfig();
        }

        /// <summary>
        /// Formats the id into placeholder 0 of the Get template.
        /// </summary>
        public async Task<Location> GetById(System.Guid id)
        {
            var response = await ApiHelper.Get(string.Format(_config.Get, id));
            if (PreHandleResponse(response) && response.Success)
            {
                return JsonHelper.Deserialize<Location>(response.RawContent);
            }

            return null;
        }

        /// <summary>
        /// Starting from an empty list lets callers enumerate the result on failure without a null
        /// check.
        /// </summary>
        public async Task<List<Location>> GetAll()
        {
            var provinces = new List<Location>();

            var response = await ApiHelper.Get(_config.GetAll);

            if (PreHandleResponse(response) && response.Success)
            {
                provinces = JsonHelper.Deserialize<List<Location>>(response.RawContent);
            }

            return provinces;
        }
    }
}
