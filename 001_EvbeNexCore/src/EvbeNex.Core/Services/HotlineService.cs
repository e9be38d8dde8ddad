/*
 * Fetches the hotline number as a string from the API.
 */
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using System;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services
{
    public class HotlineService : BaseService, IHotlineService
    {
        private HotlineConfig _hotlineConfig;

        public HotlineService(WebApiHelper apiHelper, IDataModel dataModel) : base(dataModel, apiHelper)
        {
            _hotlineConfig = new HotlineConfig();
        }

        /// <summary>
        /// Returns an empty string when PreHandleResponse fails. Success is not checked here, so a
        /// response that passes PreHandleResponse but reports failure still has its body
        /// deserialized.
        /// </summary>
        public async Task<string> GetHotlineNumber()
        {
            var response = await ApiHelper.Get(_hotlineConfig.GetHotlineNumber);

            var hotlineNumber = "";
            if (PreHandleResponse(response))
            {
                hotlineNumber = JsonHelper.Deserialize<string>(response.RawContent);
            }

            return hotlineNumber;
        }
    }
}
