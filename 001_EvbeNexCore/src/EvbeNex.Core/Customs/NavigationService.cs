/*
 * Wraps the MvvmCross navigation service so that a request for a view model whose name starts with
 * Base opens a concrete country class instead. SetViewModelMappingByCountry scans this assembly
 * and fills a map from each Base type to its subclass with the Viet or Cam prefix. Every Navigate
 * call looks the requested type up in that map and navigates by type. Until the map is set, or
 * where no match exists, the requested type itself is shown. The map is shared state, and every
 * read or rebuild of it happens under one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Shared.Enums;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.Customs
{
    /// <summary>
    /// MvvmCross navigation that sends each Base… view model to its Viet… or Cam… class by the user's country
    /// </summary>
    public class NavigationService : INavigationService
    {
        #region variables

        /// <summary>
        /// Prefixes are matched at the start of a type's simple name, with case counting.
        /// </summary>
        private const string BasePrefix = "Base";
        private const string VietPrefix = "Viet";
        private const string CamPrefix = "Cam";

        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// Keys are Base types, and values are the concrete country subclasses that replace them.
        /// </summary>
        private readonly Dictionary<Type, Type> _viewModelMapping = new Dictionary<Type, Type>();

        #endregion

        #region constructor

        public NavigationService(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Can be called again for another country, and each call fully replaces the earlier map.
        /// Example: for Country.CAM, a type BaseXViewModel maps to CamXViewModel if that class
        /// exists.
        /// </summary>
        public void SetViewModelMappingByCountry(Country country)
        {
            // Every country other than CAM uses the Viet prefix.
            var prefix = country == Country.CAM ? CamPrefix : VietPrefix;
            // Scans only the assembly that holds this class, so view models in other assemblies
            // are never mapped.
            var viewModelTypes = typeof(NavigationService).GetTypeInfo().Assembly.GetTypes()
                .Where(t => typeof(IMvxViewModel).IsAssignableFrom(t))
                .ToList();

            lock (_viewModelMapping)
            {
                // Cleared first, so a Base type with no match for the new country falls back to
                // itself rather than keep the old country's class.
                _viewModelMapping.Clear();
                foreach (var baseType in viewModelTypes.Where(t => t.Name.StartsWith(BasePrefix)))
                {
                    // Swaps the prefix and keeps the rest of the name: BaseXViewModel with Cam
                    // gives CamXViewModel.
                    var name = prefix + baseType.Name.Substring(BasePrefix.Length);
                    // The target must have exactly that name, derive from the Base type (directly
                    // or not), and not be abstract. If two types share that simple name in
                    // different namespaces, the first that qualifies is used.
                    var target = viewModelTypes.FirstOrDefault(t => t.Name == name && t.IsSubclassOf(baseType) && !t.IsAbstract);
                    if (target != null)
                    {
                        _viewModelMapping[baseType] = target;
                    }
                }
            }
        }

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            // Navigates by Type rather than by the generic argument, so the mapped subclass opens.
            // The generic constraint only checks the Base type when compiling.
            return _navigationService.Navigate(GetViewModelType<TViewModel>(), presentationBundle: presentationBundle);
        }

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>
        {
            // The parameter is passed on unchanged. The mapped class is a subclass of the
            // requested one, so it takes the same parameter type.
            return _navigationService.Navigate<TParameter>(GetViewModelType<TViewModel>(), param, presentationBundle);
        }

        public Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModelResult<TResult>
        {
            return _navigationService.Navigate<TResult>(GetViewModelType<TViewModel>(), presentationBundle: presentationBundle);
        }

        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            return _navigationService.Navigate<TParameter, TResult>(GetViewModelType<TViewModel>(), param, presentationBundle);
        }

        /// <summary>
        /// Closing needs no mapping, because the instance is already the concrete class that was
        /// shown.
        /// </summary>
        public Task<bool> Close(IMvxViewModel viewModel)
        {
            return _navigationService.Close(viewModel);
        }

        public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result)
        {
            return _navigationService.Close(viewModel, result);
        }

        #endregion

        #region private methods

        /// <summary>
        /// The class to show for the requested view model: its country class where one is mapped, else itself
        /// </summary>
        private Type GetViewModelType<TViewModel>()
        {
            // Same lock as the rebuild, so a lookup never sees a half-filled map while the country
            // is being changed.
            lock (_viewModelMapping)
            {
                return _viewModelMapping.TryGetValue(typeof(TViewModel), out var target) ? target : typeof(TViewModel);
            }
        }

        #endregion
    }
}
