/*
 * Registers the Android implementations of the core helper interfaces, and the analytics service,
 * as singletons in the MvvmCross container. It also adds custom target bindings for the text
 * properties of the three input controls.
 */
using EvbeNex.Core;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.ViewModels.Analytics;
using EvbeNex.Droid.Analytics;
using EvbeNex.Droid.Bindings;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Core;

namespace EvbeNex.Droid
{
    /// <summary>
    /// The Android start: the platform's helpers before App.Initialize; the value converters of this
    /// assembly (by the base setup, by name) and the custom target bindings after it.
    /// </summary>
    public class Setup : MvxAndroidSetup<App>
    {
        protected override void InitializeFirstChance()
        {
            // Calls the base first and then registers; each helper is created once here, and every
            // later resolve of its interface returns that same instance.
            base.InitializeFirstChance();

            Mvx.IoCProvider.RegisterSingleton<INetworkHelper>(new NetworkHelper());
            Mvx.IoCProvider.RegisterSingleton<IVersionHelper>(new VersionHelper());
            Mvx.IoCProvider.RegisterSingleton<IMd5Helper>(new Md5Helper());
            Mvx.IoCProvider.RegisterSingleton<IStorageHelper>(new StorageHelper());
            Mvx.IoCProvider.RegisterSingleton<IFileHelper>(new AndroidFileHelper());
            Mvx.IoCProvider.RegisterSingleton<IBarcodeHelper>(new BarcodeHelper());
            Mvx.IoCProvider.RegisterSingleton<INavigationHelper>(new NavigationHelper());
            Mvx.IoCProvider.RegisterSingleton<INotificationHelper>(new NotificationHelper());
            Mvx.IoCProvider.RegisterSingleton<IEventDataTransferHelper>(new EventDataTransferHelper());
            Mvx.IoCProvider.RegisterSingleton<IUniversalLinkHelper>(new UniversalLinkHelper());
            Mvx.IoCProvider.RegisterSingleton<IResourceHelper>(new ResourceHelper());

            // The analytics service is initialized before it is registered, so code that resolves
            // it gets one whose Initialize has already run.
            var analytics = new AnalyticsProxy();
            analytics.Initialize();
            Mvx.IoCProvider.RegisterSingleton<IAnalyticsService>(analytics);
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // The base fills in the standard factories first, and the lines below add one per
            // control.
            base.FillTargetFactories(registry);

            // Each entry ties a binding class to a control type and a property name, and nameof
            // keeps the name in step with the property if it is renamed. Content is the property
            // bound on both ContentInputView subclasses, and NumberValue on NumberInputView.
            registry.RegisterPropertyInfoBindingFactory(typeof(InputFieldWithTitleTargetBinding), typeof(InputFieldWithTitle), nameof(InputFieldWithTitle.Content));
            registry.RegisterPropertyInfoBindingFactory(typeof(InputRowTargetBinding), typeof(InputRow), nameof(InputRow.Content));
            registry.RegisterPropertyInfoBindingFactory(typeof(NumberInputViewTargetBinding), typeof(NumberInputView), nameof(NumberInputView.NumberValue));
        }
    }
}
