/*
 * Runs app startup in MvvmCross. It registers services, the saved-data loader, the data model, the
 * web API helper and the helpers, then sets up localization and restores the saved language and
 * session. Last, it chooses the first screen: MasterViewModel when a saved token is still valid,
 * otherwise LoginViewModel. Order matters: the loader must be registered before it is resolved,
 * and InitLocales sets Vietnamese before the saved language replaces it. CheckAppVersion is async
 * void and is not awaited, so its result reaches the data model later while startup goes on.
 */
using System;
using System.Reflection;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.File;
using MvvmCross.ViewModels;


namespace EvbeNex.Core
{
    public partial class App : MvxApplication
    {
        public override void Initialize()
        {
            // Every creatable type in this assembly whose name ends with "Service" is registered
            // under the interfaces it implements, as a lazy singleton that is built on its first
            // resolve.
            CreatableTypes()
               .EndingWith("Service")
               .AsInterfaces()
               .RegisterAsLazySingleton();


            // This must run before the IAppDataLoader resolve further down, or that resolve would
            // have nothing registered.
            RegisterAppDataLoader();

            //  register data model
            Mvx.IoCProvider.RegisterSingleton<IDataModel>(new DataModel());

            //Register for web api helper
            Mvx.IoCProvider.RegisterSingleton(new WebApiHelper());

            RegisterHelpers();

            RegisterServices();

            // This sets Vietnamese first; the saved language assigned below then replaces it, so
            // the two steps must stay in this order.
            InitLocales();

            var appDataLoader = Mvx.IoCProvider.Resolve<IAppDataLoader>();
            var savedData = appDataLoader.AppData;

            //  Load data model
            var dataModel = Mvx.IoCProvider.Resolve<IDataModel>();

            // Check app version
            CheckAppVersion(dataModel);

            dataModel.Language = savedData.CurrentLanguage;
            // The locale is the name of the saved LanguageType member, so those member names must
            // match the locale names the I18N library loaded.
            I18NPortable.I18N.Current.Locale = Enum.GetName(typeof(LanguageType), savedData.CurrentLanguage);

            //  Get token if exist
            if (savedData.Token != null)
            {
                // The saved token goes into the AccessToken header so that later web API calls
                // carry the restored session.
                Mvx.IoCProvider.Resolve<WebApiHelper>().UpdateHeader("AccessToken", savedData.Token);
                //  Update current user
                dataModel.Token = savedData.Token;
                dataModel.CurrentUser = savedData.CurrentUser;
                dataModel.LoadOrderProductFromAppDataLoader();
                // A saved token is assumed to come with a saved user, because CurrentUser is
                // dereferenced here without a null check.
                dataModel.WarningNotificationEnabled = dataModel.CurrentUser.WarningNotificationEnabled;
                dataModel.ProductNotificationEnabled = dataModel.CurrentUser.ProductNotificationEnabled;
                dataModel.NewsNotificationEnabled = dataModel.CurrentUser.NewsNotificationEnabled;

                // Only a token the account service accepts leads to the main screen, after
                // country-specific view model mapping has been set; an invalid token sends the
                // user to login.
                if (Mvx.IoCProvider.Resolve<IAccountService>()
                                 .IsTokenValid())
                {
                    Mvx.IoCProvider.Resolve<INavigationService>()
                        .SetViewModelMappingByCountry(dataModel.CurrentUser.Country);
                    RegisterAppStart<MasterViewModel>();
                }

                else
                {
                    RegisterAppStart<LoginViewModel>();
                }
            }

            else
            {
                RegisterAppStart<LoginViewModel>();
            }
        }

        /// <summary>
        /// Because this is async void, Initialize does not wait for it, and the catch below is the
        /// only place its exceptions are handled; a positive CompareVersion(latest, current) sets
        /// the update flag.
        /// </summary>
        private async void CheckAppVersion(IDataModel dataModel)
        {
            try
            {
                var appInfo = await Mvx.IoCProvider.Resolve<ISettingService>().GetAppInfo();

                var currentAppVersion = Mvx.IoCProvider.Resolve<IVersionHelper>().GetVersion();

                var latestVersion = appInfo.AppVersion;

                var version = VersionHelper.CompareVersion(latestVersion, currentAppVersion);

                dataModel.IsNewAppVersionAvailable = version > 0;
            }
            catch (Exception e)
            {
                // On failure the error is only printed, and IsNewAppVersionAvailable keeps
                // whatever value it had.
                Console.WriteLine($"App CheckAppVersion failed{e.Message}");
            }
        }

        void RegisterHelpers()
        {
            Mvx.IoCProvider.RegisterSingleton<IDeviceInfo>(new DeviceInfo());
            Mvx.IoCProvider.RegisterSingleton<ILogHelper>(new LogHelper());
        }

        /// <summary>
        /// The platform file store and resource loader are resolved and registered again as
        /// singletons; the loader is created only when none is registered, and it is initialized
        /// before registration so its data is loaded before anyone resolves it.
        /// </summary>
        private void RegisterAppDataLoader()
        {
            var mvxFileStore = Mvx.IoCProvider.Resolve<IMvxFileStore>();
            Mvx.IoCProvider.RegisterSingleton(mvxFileStore);
            var resourceLoader = Mvx.IoCProvider.Resolve<MvvmCross.Base.IMvxResourceLoader>();

            Mvx.IoCProvider.RegisterSingleton(resourceLoader);

            if (!Mvx.IoCProvider.CanResolve<IAppDataLoader>())
            {
                var appLoader = new AppDataLoader(mvxFileStore, resourceLoader);
                appLoader.Initialize(); // init data
                Mvx.IoCProvider.RegisterSingleton<IAppDataLoader>(appLoader); // register init data
            }
        }
        
        /// <summary>
        /// Missing keys return a value marked with "$" instead of throwing, log output is
        /// discarded, and Init scans this assembly for locale resources; a failure is printed and
        /// startup continues.
        /// </summary>
        private void InitLocales()
        {
            try
            {
                // First initialize global static localization management class and set fallback locale
                // Fallback locale is used this locale is not set in current device locale
                I18NPortable.I18N
                            .Current
                            .SetNotFoundSymbol("$")
                            .SetFallbackLocale("Vietnamese")
                            .SetThrowWhenKeyNotFound(false)
                            .SetLogger((text) => { })
                            .Init(GetType()
                                      .GetTypeInfo()
                                      .Assembly);
                //Set Language to Vietnamese by default
                I18NPortable.I18N.Current.Locale = "Vietnamese";
            }
            catch (Exception e)
            {
                Console.WriteLine($"App InitLocales Failed {e.Message}");
            }
        }
    }
}
