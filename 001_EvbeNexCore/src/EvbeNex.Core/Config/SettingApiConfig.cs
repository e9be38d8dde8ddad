namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the app settings
    /// </summary>
    public class SettingApiConfig
    {
        private const string Base = "api/setting/";

        public string GetLoginImage => Base + "getloginimage";
        public string GetAppInfo => Base + "getappinfo";
        public string UpdateUserAppSetting => Base + "updateuserappsetting";
    }
}
