/*
 * Reads the login background image, app info and about information, and saves per-user app
 * settings. GetLoginImage and GetAppInfo deserialize whenever ApiHelper returns any response,
 * without calling PreHandleResponse. GetAboutInfo checks PreHandleResponse and falls back to an
 * empty AboutInformation. The update method reports success from the response status and the
 * boolean body together.
 */
using System.Net.Http;
using System.Threading.Tasks;
using EvbeNex.Core.Config;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using Newtonsoft.Json;

namespace EvbeNex.Core.Services
{
    public class SettingService : BaseService, ISettingService
    {
        private SettingApiConfig _settingApiConfig;
        private readonly AboutApiConfig _aboutApiConfig;

        public SettingService(IDataModel dataModel, WebApiHelper apiHelper) : base(dataModel, apiHelper)
        {
            _settingApiConfig = new SettingApiConfig();
            _aboutApiConfig = new AboutApiConfig();
        }

        /// <summary>
        /// Returns null only when ApiHelper.Get yields null; any other response body is
        /// deserialized as it is. GetAppInfo below behaves the same way.
        /// </summary>
        public async Task<BackgroundImage> GetLoginImage()
        {
            var response = await ApiHelper.Get(_settingApiConfig.GetLoginImage);
            if (response != null)
            {
                return JsonHelper.Deserialize<BackgroundImage>(response.RawContent);
            }
            return null;
        }

        public async Task<Setting> GetAppInfo()
        {
            var response = await ApiHelper.Get(_settingApiConfig.GetAppInfo);
            if (response != null)
            {
                return JsonHelper.Deserialize<Setting>(response.RawContent);
            }
            return null;
        }

        public async Task<AboutInformation> GetAboutInfo()
        {
            var about = new AboutInformation();
            var response = await ApiHelper.Get(_aboutApiConfig.GetAboutInfo);
            if (PreHandleResponse(response))
            {
                about = JsonHelper.Deserialize<AboutInformation>(response.RawContent);
            }
            return about;
        }

        /// <summary>
        /// Returns true only when CheckResponseStatus passes and the body deserializes to true. If
        /// the status check fails, the &amp;&amp; stops evaluation before any deserialization.
        /// </summary>
        public async Task<bool> UpdateUserAppSetting(UserAppSettingDto userAppSetting)
        {
            var content = new StringContent(JsonHelper.Serialize(userAppSetting), System.Text.Encoding.UTF8, "application/json");
            var response = await ApiHelper.Post(_settingApiConfig.UpdateUserAppSetting, content);
            return CheckResponseStatus(response) && JsonHelper.Deserialize<bool>(response.RawContent);
        }
    }
}
