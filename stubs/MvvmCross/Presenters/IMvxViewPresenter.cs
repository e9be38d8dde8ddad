// Stand-in for MvvmCross (core): the platform part that shows and closes the views of view models.
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    public interface IMvxViewPresenter
    {
        /// <summary>
        /// Shows the view of the request's view model (an MvxViewModelInstanceRequest from navigation)
        /// </summary>
        Task<bool> Show(MvxViewModelRequest request);

        Task<bool> Close(IMvxViewModel viewModel);
    }
}
