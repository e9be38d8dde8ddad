// Stand-in for MvvmCross (core): view-model-first navigation through the registered IMvxViewPresenter.
using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>
    /// Creates the view model through the IoC (constructor injection), calls Prepare(), Prepare(param) and Initialize,
    /// hands it to the IMvxViewPresenter and, for a result view model, awaits the result given when it closes
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private IMvxViewPresenter ViewPresenter => Mvx.IoCProvider.Resolve<IMvxViewPresenter>();

        #region navigate by type

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle, cancellationToken);

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
            => Navigate(typeof(TViewModel), param, presentationBundle, cancellationToken);

        public Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModelResult<TResult>
            => Navigate<TResult>(typeof(TViewModel), presentationBundle, cancellationToken);

        public Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
            => Navigate<TParameter, TResult>(typeof(TViewModel), param, presentationBundle, cancellationToken);

        public Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Navigate(CreateViewModel(viewModelType), presentationBundle, cancellationToken);

        public Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Navigate((IMvxViewModel<TParameter>)CreateViewModel(viewModelType), param, presentationBundle, cancellationToken);

        public Task<TResult> Navigate<TResult>(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            var viewModel = (IMvxViewModelResult<TResult>)CreateViewModel(viewModelType);
            return NavigateForResult<TResult>(viewModel, () => viewModel.Prepare(), presentationBundle, cancellationToken);
        }

        public Task<TResult> Navigate<TParameter, TResult>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Navigate((IMvxViewModel<TParameter, TResult>)CreateViewModel(viewModelType), param, presentationBundle, cancellationToken);

        #endregion

        #region navigate to an instance

        public async Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            viewModel.Prepare();
            // This stub awaits Initialize before showing the view, so an Initialize that throws
            // stops the navigation. MvvmCross starts Initialize as the view model's InitializeTask
            // and shows the view without waiting for it.
            await viewModel.Initialize();
            return await ViewPresenter.Show(new MvxViewModelInstanceRequest(viewModel, presentationBundle));
        }

        public async Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            viewModel.Prepare();
            viewModel.Prepare(param);
            await viewModel.Initialize();
            return await ViewPresenter.Show(new MvxViewModelInstanceRequest(viewModel, presentationBundle));
        }

        public Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            return NavigateForResult<TResult>(viewModel, () =>
            {
                viewModel.Prepare();
                viewModel.Prepare(param);
            }, presentationBundle, cancellationToken);
        }

        #endregion

        #region close

        /// <summary>
        /// Closes the view of the view model; a result view model closed without a result gives default(TResult)
        /// </summary>
        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            var closed = await ViewPresenter.Close(viewModel);
            CompleteResult(viewModel, null);
            return closed;
        }

        public Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            // This stub sets the result before closing, so the result is set even if the close
            // fails. MvvmCross sets it only after Close succeeds, and leaves the source pending
            // otherwise.
            CompleteResult(viewModel, result);
            return Close(viewModel, cancellationToken);
        }

        #endregion

        #region private methods

        private static IMvxViewModel CreateViewModel(Type viewModelType)
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);

            // the view model locator runs a created view model's old-style parameterless Init() before Prepare
            viewModelType.GetMethod("Init", Type.EmptyTypes)?.Invoke(viewModel, null);
            return viewModel;
        }

        private async Task<TResult> NavigateForResult<TResult>(IMvxViewModelResult<TResult> viewModel, Action prepare, IMvxBundle presentationBundle, CancellationToken cancellationToken)
        {
            // continuations run after the closing code, not inside the view model's SetResult call
            var closeCompletionSource = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            viewModel.CloseCompletionSource = closeCompletionSource;
            using (cancellationToken.Register(() => closeCompletionSource.TrySetCanceled()))
            {
                prepare();
                await viewModel.Initialize();
                if (!await ViewPresenter.Show(new MvxViewModelInstanceRequest(viewModel, presentationBundle)))
                {
                    return default(TResult);
                }

                var result = await closeCompletionSource.Task;
                return result is TResult typedResult ? typedResult : default(TResult);
            }
        }

        private static void CompleteResult(IMvxViewModel viewModel, object result)
        {
            var resultViewModelType = viewModel.GetType().GetInterface(typeof(IMvxViewModelResult<>).Name);
            if (resultViewModelType != null)
            {
                var closeCompletionSource = (TaskCompletionSource<object>)resultViewModelType
                    .GetProperty(nameof(IMvxViewModelResult<object>.CloseCompletionSource))
                    .GetValue(viewModel);
                closeCompletionSource?.TrySetResult(result);
            }
        }

        #endregion
    }
}
