// Stand-in for MvvmCross (core): the setup sequence a platform runs at start.
using System;
using System.IO;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.File;
using MvvmCross.Plugin.Json;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.PhoneCall;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    /// <summary>
    /// Initialize: a fresh IoC container, the platform's services, the plugins, navigation, then the App and its Initialize.
    /// StartAsync: Initialize if not done yet, then the app start (navigation to the start view model).
    /// </summary>
    public abstract class MvxSetup
    {
        public bool IsInitialized { get; private set; }

        public IMvxApplication App { get; private set; }

        public virtual void Initialize()
        {
            Mvx.IoCProvider = CreateIocProvider();
            InitializePlatformServices();
            LoadPlugins();
            Mvx.IoCProvider.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            InitializeFirstChance();

            App = CreateApp();
            Mvx.IoCProvider.RegisterSingleton(App);
            App.Initialize();

            InitializeLastChance();
            IsInitialized = true;
        }

        public virtual async Task StartAsync()
        {
            if (!IsInitialized)
            {
                Initialize();
            }

            await Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync();
        }

        #region overridable steps

        protected virtual IMvxIoCProvider CreateIocProvider() => new MvxIoCContainer();

        /// <summary>
        /// The platform's own services: the main-thread dispatcher and the view presenter (if CreateViewPresenter gives one)
        /// </summary>
        protected virtual void InitializePlatformServices()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxMainThreadAsyncDispatcher());
            var presenter = CreateViewPresenter();
            if (presenter != null)
            {
                Mvx.IoCProvider.RegisterSingleton(presenter);
            }
        }

        protected virtual IMvxViewPresenter CreateViewPresenter() => null;

        protected virtual void LoadPlugins()
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            Mvx.IoCProvider.RegisterSingleton<IMvxFileStore>(new MvxFileStore(GetFileStoreRootFolder()));
            Mvx.IoCProvider.RegisterSingleton<IMvxResourceLoader>(new MvxResourceLoader(GetResourceRootFolder()));
            Mvx.IoCProvider.RegisterSingleton<IMvxJsonConverter>(new MvxJsonConverter());
            Mvx.IoCProvider.RegisterSingleton<IMvxWebBrowserTask>(new MvxWebBrowserTask());
            Mvx.IoCProvider.RegisterSingleton<IMvxPhoneCallTask>(new MvxPhoneCallTask());
        }

        /// <summary>
        /// The real folder behind IMvxFileStore
        /// </summary>
        protected virtual string GetFileStoreRootFolder()
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GetType().Assembly.GetName().Name);

        /// <summary>
        /// The folder IMvxResourceLoader reads from
        /// </summary>
        protected virtual string GetResourceRootFolder() => AppContext.BaseDirectory;

        protected virtual void InitializeFirstChance()
        {
        }

        protected virtual void InitializeLastChance()
        {
        }

        protected abstract IMvxApplication CreateApp();

        #endregion
    }

    public abstract class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();
    }
}
