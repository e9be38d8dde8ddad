namespace EvbeNex.Core.ViewModels.Base
{
    /// <summary>
    /// Popup ViewModel without parameter and result
    /// </summary>
    public abstract class PopupViewModel : ChildDetailViewModel, IPopupViewModel
    {
    }

    /// <summary>
    /// Popup ViewModel with specified parameter type
    /// </summary>
    /// <typeparam name="TParameter"></typeparam>
    public abstract class PopupViewModel<TParameter> : ChildDetailViewModel<TParameter>, IPopupViewModel
    {
    }

    /// <summary>
    /// Popup ViewModel with specified result type (Cancel returns the default value)
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    public abstract class PopupViewModelResult<TResult> : ChildDetailViewModelResult<TResult>, IPopupViewModel
    {
    }

    /// <summary>
    /// Popup ViewModel with specified parameter and result type (Cancel returns the default value)
    /// </summary>
    /// <typeparam name="TParameter"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public abstract class PopupViewModel<TParameter, TResult> : ChildDetailViewModel<TParameter, TResult>, IPopupViewModel
    {
    }
}
