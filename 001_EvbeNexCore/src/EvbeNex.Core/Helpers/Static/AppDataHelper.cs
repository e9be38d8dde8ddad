/*
 * Stores a universal link URL in the persisted app data through an AppDataLoader created lazily on
 * first use, taken from the MvvmCross container when IAppDataLoader is registered and otherwise
 * built from the resolved file store and resource loader.
 */
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Plugin.File;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.Helpers.Static
{
    public static class AppDataHelper
    {
        private static AppDataLoader _appDataLoader;
        private static AppDataLoader AppDataLoader => _appDataLoader ?? (_appDataLoader = InitAppDataLoader());

        private static AppDataLoader InitAppDataLoader()
        {
            if (Mvx.IoCProvider.CanResolve<IAppDataLoader>())
            {
                return (AppDataLoader)Mvx.IoCProvider.Resolve<IAppDataLoader>();
            }
            var fileStore = Mvx.IoCProvider.Resolve<IMvxFileStore>();
            var resourceLoader = Mvx.IoCProvider.Resolve<IMvxResourceLoader>();
            return new AppDataLoader(fileStore, resourceLoader);
        }

        public static void WriteUniversalLinkData(string url)
        {
            // Only UniversalUrl changes, and the whole data object is then saved back.
            var appData = AppDataLoader.AppData;
            appData.UniversalUrl = url;
            AppDataLoader.SaveData(appData);
        }

    }
}
