using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using MvvmCross;

namespace EvbeNex.Core
{
    public partial class App
    {
        /// <summary>
        /// Registers the services that the view models and services resolve besides the *Service classes registered in Initialize
        /// </summary>
        private void RegisterServices()
        {
            // the app's own navigation over IMvxNavigationService, with the Viet/Cam view model mapping
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<INavigationService, NavigationService>();
        }
    }
}
