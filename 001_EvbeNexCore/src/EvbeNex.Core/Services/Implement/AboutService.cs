/*
 * Fetches the About screen information from the web api and deserializes it. The path comes from
 * an AboutApiConfig created in the constructor, and the request and status check are done by
 * BaseService's ApiHelper and CheckResponseStatus.
 */
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Implement
{
    public class AboutService : BaseService, IAboutService
    {
        private readonly AboutApiConfig _config;

        public AboutService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _config = new AboutApiConfig();
        }

        public async Task<AboutInformation> GetAboutScreenInfo()
        {
            // The result stays null unless CheckResponseStatus accepts the response, so callers
            // must handle null.
            AboutInformation about = null;

            var response = await ApiHelper.Get(_config.GetAboutInfo);

            if (CheckResponseStatus(response))
            {
                about = JsonHelper.Deserialize<AboutInformation>(response.RawContent);
            }

            return about;
        }
    }
}
