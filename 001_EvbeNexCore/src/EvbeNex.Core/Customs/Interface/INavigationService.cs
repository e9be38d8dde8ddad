using System.Threading.Tasks;
using EvbeNex.Shared.Enums;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.Customs.Interface
{
    /// <summary>
    /// Navigation of the app: MvvmCross navigation where a Base… view model is sent to its class for the user's country
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Maps each Base… view model to its Viet… or Cam… class for the given country
        /// </summary>
        void SetViewModelMappingByCountry(Country country);

        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;

        Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>;

        Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModelResult<TResult>;

        Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter, TResult>;

        Task<bool> Close(IMvxViewModel viewModel);

        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result);
    }
}
