// Stand-in for MvvmCross's Android platform: the setup base class (file store in the app's files folder, assets, binding registries, the presenter that starts activities).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android.App;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        /// <summary>The assemblies whose value converters are registered by name (default: those of the app's Setup and the classes derived from it).</summary>
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => SetupAssemblies();

        /// <summary>The assemblies holding the activities of the view models (default: those of the app's Setup and the classes derived from it).</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => SetupAssemblies();

        protected override string GetFileStoreRootFolder() => Application.Context.FilesDir.AbsolutePath;

        protected override string GetResourceRootFolder() => Path.Combine(AppContext.BaseDirectory, "Assets");

        protected override IMvxViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        /// <summary>After the app's Initialize: the value converters and target bindings the views' bindings use.</summary>
        protected override void InitializeLastChance()
        {
            var converters = new MvxValueConverterRegistry();
            FillValueConverters(converters);
            Mvx.IoCProvider.RegisterSingleton<IMvxValueConverterRegistry>(converters);

            var targetFactories = new MvxTargetBindingFactoryRegistry();
            FillTargetFactories(targetFactories);
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targetFactories);

            base.InitializeLastChance();
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            if (registry is MvxValueConverterRegistry filling)
            {
                foreach (var assembly in ValueConverterAssemblies)
                {
                    filling.Fill(assembly);
                }
            }
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }

        private IEnumerable<Assembly> SetupAssemblies()
        {
            var assemblies = new List<Assembly>();
            for (var type = GetType(); type != null && type.Assembly != typeof(MvxAndroidSetup).Assembly; type = type.BaseType)
            {
                if (!assemblies.Contains(type.Assembly))
                {
                    assemblies.Add(type.Assembly);
                }
            }

            return assemblies;
        }
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp() => Mvx.IoCProvider.IoCConstruct<TApplication>();
    }

    /// <summary>The one setup of the process: made and initialized once, whichever activity starts first.</summary>
    public static class MvxAndroidSetupSingleton
    {
        private static readonly object Lock = new object();
        private static MvxSetup _setup;

        public static MvxSetup Setup => _setup;

        public static MvxSetup EnsureInitialized(Type setupType)
        {
            lock (Lock)
            {
                if (_setup == null || _setup.GetType() != setupType)
                {
                    _setup = (MvxSetup)Activator.CreateInstance(setupType);
                }

                if (!_setup.IsInitialized)
                {
                    _setup.Initialize();
                }

                return _setup;
            }
        }
    }
}
