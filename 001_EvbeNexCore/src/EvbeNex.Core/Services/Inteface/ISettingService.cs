/*
 * Async settings contract with three parameterless reads for the login image, about information
 * and app setting, plus one user setting write that reports success as a bool.
 */
using System.Threading.Tasks;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface ISettingService
    {
        Task<BackgroundImage> GetLoginImage();
        Task<AboutInformation> GetAboutInfo();
        Task<Setting> GetAppInfo();
        Task<bool> UpdateUserAppSetting(UserAppSettingDto userAppSetting);
    }
}
