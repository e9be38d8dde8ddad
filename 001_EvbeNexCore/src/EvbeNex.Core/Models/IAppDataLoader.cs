/*
 * Stored app state exposed as a read-only AppData property, alongside Initialize and a
 * whole-object SaveData. Narrower Update, Clear and Save members each change one part: language,
 * country, user, login, token, device id, search history, about info, order, notification data or
 * app version.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Models
{
    public interface IAppDataLoader
    {
        AppData AppData { get; }
        void Initialize();
        void SaveData(AppData appData);
        void UpdateLanguage(LanguageType locale);
        void UpdateCountry(Country country);
        void UpdateCurrentUser(UserDto currentUser);
        void ClearUniversalLinkData();
        void ClearNotificationData();
        void ClearAccountData();
        void UpdateLoginData(string username, string password);
        void UpdateTokenData(string token);
        void UpdateDeviceId(string id);
        void UpdateHistorySearch(string keyword, SearchType searchType);
        void UpdateAboutInformation(AboutInformation latestAbout);
        void UpdateOrder(OrderModel orderModel);
        void SaveNotificationData(NotificationInfoDto notificationData);
        void UpdateAppVersion(string version);
    }
}
