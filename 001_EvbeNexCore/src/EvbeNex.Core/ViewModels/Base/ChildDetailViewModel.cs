/*
 * Base classes for detail screens layered over a shared master view model. Each instance pushes
 * itself onto the master's BackObjectList when constructed and sets the back icon. OnActive
 * subscribes to BackMessage and hides the master's menus and search. OnDeactive unsubscribes, and
 * once the list is empty it restores the hamburger icon and bottom menu. Closing pops this
 * instance only when it is on top. The generic subclasses add a typed Prepare, JSON string
 * initialization, and a close result completed through CloseCompletionSource.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Exceptions;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace EvbeNex.Core.ViewModels.Base
{
    public abstract class ChildDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Non-null while subscribed, which also stops a second subscription when OnActive runs
        /// again.
        /// </summary>
        private MvxSubscriptionToken _backMessageToken;
        private MvxCommand _okClickCommand;
        private MvxCommand _closeCommand;

        #region properties

        /// <summary>
        /// Return the left menuicon type
        /// </summary>
        private MenuIcon LeftMenuIcon => MenuIcon.Back;

        /// <summary> Click event
        /// OK Handler event
        /// </summary>
        public MvxCommand OkClickCommand =>
            _okClickCommand ?? (_okClickCommand = new MvxLockedButtonCommand(OnOkClickHandler));

        /// <summary>Click event
        /// Cancel Handler event
        /// </summary>
        public MvxCommand CloseCommand =>
            _closeCommand ?? (_closeCommand = new MvxLockedButtonCommand(OnCancelClickHandler));

        /// <summary>
        /// ChildMasterViewModel = master child view model 
        /// </summary>
        protected IMasterViewModel ChildMasterViewModel => MasterViewModel.Instance;

        #endregion

        #region constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        protected ChildDetailViewModel()
        {
            // Registration happens at construction, so the entry exists even if the screen is
            // never activated; with no master instance nothing is pushed.
            if (ChildMasterViewModel != null)
            {
                ChildMasterViewModel.BackObjectList.Push(this);
                ChildMasterViewModel.LeftIconType = LeftMenuIcon;
            }
        }

        #endregion

        #region overrided methods

        public override void OnActive()
        {
            base.OnActive();
            if (_backMessageToken == null)
            {
                _backMessageToken = Messenger.Subscribe<BackMessage>(OnBackMessage);
            }

            // Popup view models skip this block and leave the master's menus, search area and
            // focus as they are.
            if (ChildMasterViewModel != null
                && !GetType().GetInterfaces().Contains(typeof(IPopupViewModel)))
            {
                ChildMasterViewModel.IsTruckIconSearchAreaShown = false;
                ChildMasterViewModel.IsBottomMenuShown = false;
                ChildMasterViewModel.IsMenuShown = false;
                ChildMasterViewModel.ShouldRemoveSearchFieldFocus = true;
            }
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // Clearing the token lets the next OnActive subscribe again.
            if (_backMessageToken != null)
            {
                Messenger.Unsubscribe<BackMessage>(_backMessageToken);
                _backMessageToken = null;
            }


            // The master returns to its root look only when no detail screen is left on the back
            // list. IsMenuShown and the search area are not restored here.
            if (ChildMasterViewModel != null)
                if (ChildMasterViewModel.BackObjectList.Count == 0)
                {
                    ChildMasterViewModel.IsBottomMenuShown = true;
                    ChildMasterViewModel.LeftIconType = MenuIcon.Hamburger;
                }
        }

        #endregion

        #region virtual protected methods

        /// <summary>
        /// OK Button Click event virtual 
        /// </summary>
        protected virtual void OnOkClickHandler()
        {
            Close();
        }

        /// <summary>
        /// Close Button Click event virtual 
        /// </summary>
        protected virtual void OnCancelClickHandler()
        {
            Close();
        }

        /// <summary>
        /// when event trigggered from backmessage , remove current viewmodel from back object list and close it
        /// </summary>
        /// <param name="targetBackObject"></param>
        protected internal virtual void OnBackMessage(BackMessage targetBackObject)
        {
            // Every open detail screen receives each BackMessage, so the reference check keeps all
            // but the targeted instance from reacting. The top entry is popped without comparing
            // it to this instance.
            if (targetBackObject != null && targetBackObject.ViewModel == this)
            {
                ChildMasterViewModel.BackObjectList.Pop();
                NavigationService.Close(this);
            }
        }

        /// <summary>
        /// Close ViewModel
        /// </summary>
        protected void Close()
        {
            // Pops only when this instance is the top entry, but closes the view model either way.
            // Example: with B on top of A, calling Close on A keeps both entries and closes A.
            if (ChildMasterViewModel?.BackObjectList.Count > 0)
            {
                if (ChildMasterViewModel?.BackObjectList?.Peek() == this)
                {
                    ChildMasterViewModel.BackObjectList.Pop();
                }
            }

            NavigationService.Close(this);
        }

        /// <summary>
        /// Close from the recently entered page to the indicated page.
        /// </summary>
        protected void CloseRecentStack(Stack<IMvxViewModel> viewModelStack)
        {
            // Walks the caller's stack from its top and closes screens while each matches the back
            // list top. Example: the caller's stack holds X and Y with Y on top, and the back list
            // top is Y, so Y is popped and closed; X is then compared against the new top. The
            // first mismatch clears the caller's stack and stops. If the back list is empty, the
            // caller's stack is left untouched.
            if (ChildMasterViewModel?.BackObjectList != null && ChildMasterViewModel.BackObjectList.Count > 0)
            {
                while (viewModelStack.Count > 0)
                {
                    var targetViewModel = viewModelStack.Pop();
                    if (targetViewModel == ChildMasterViewModel.BackObjectList.Peek())
                    {
                        ChildMasterViewModel.BackObjectList.Pop();
                        NavigationService.Close(targetViewModel);
                    }
                    else
                    {
                        viewModelStack.Clear();
                        break;
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Default ViewModel with specified parameter type
    /// </summary>
    /// <typeparam name="TParameter"></typeparam>
    public abstract class ChildDetailViewModel<TParameter> : ChildDetailViewModel, IMvxViewModel<TParameter>
    {
        #region public abstract methods

        /// <summary>
        /// Prepare method with TParameter type
        /// </summary>
        /// <param name="parameter"></param>
        public abstract void Prepare(TParameter parameter);

        #endregion

        #region overrided methods

        /// <summary>
        /// A null or empty string skips Prepare entirely. Otherwise the string must be JSON for
        /// TParameter. Without a registered IMvxJsonConverter this throws before Prepare runs.
        /// </summary>
        public void Init(string parameter)
        {
            if (!string.IsNullOrEmpty(parameter))
            {
                if (!Mvx.IoCProvider.TryResolve<IMvxJsonConverter>(out var jsonConverter))
                {
                    throw new MvxIoCResolveException(
                        "There is no implementation of IMvxJsonConverter registered. You need to use the MvvmCross Json plugin or create your own implementation of IMvxJsonConverter.");
                }

                var param = jsonConverter.DeserializeObject<TParameter>(parameter);

                Prepare(param);
            }
        }

        #endregion
    }

    /// <summary>
    /// Default ViewModel with specified result type
    /// </summary>
    /// <typeparam name="TResult"></typeparam>
    public abstract class ChildDetailViewModelResult<TResult> : ChildDetailViewModel,
        IMvxViewModelResult<TResult>
    {
        #region properties

        /// <summary>
        /// Must be assigned before SetResult or OnCancelClickHandler runs.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        #endregion

        #region overrided methods

        /// <summary>
        /// Set result value and raise the OnCancelClickHadler event
        /// </summary>
        protected override void OnCancelClickHandler()
        {
            // The result is completed before closing; default(TResult) is false for bool and null
            // for reference types.
            SetResult(default(TResult));

            base.OnCancelClickHandler();
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Set result (use for return when close ViewModel
        /// </summary>
        /// <param name="result"></param>
        protected void SetResult(object result)
        {
            // A TaskCompletionSource completes only once, so a second SetResult on the same source
            // throws InvalidOperationException.
            CloseCompletionSource.SetResult(result);
        }

        #endregion
    }

    /// <summary>
    /// Default ViewModel with specified parameter and result type
    /// </summary>
    /// <typeparam name="TParameter"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public abstract class ChildDetailViewModel<TParameter, TResult> : ChildDetailViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
    {
        #region abstract methods

        /// <summary>
        /// Prepare method with TParameter type
        /// </summary>
        /// <param name="parameter"></param>
        public abstract void Prepare(TParameter parameter);

        #endregion
    }

    /// <summary>
    /// Plain data holders; nothing in this file reads them.
    /// </summary>
    public class CommonResult
    {
        public bool Result { get; set; }
    }

    public class CommonParameter
    {
        public object Obj { get; set; }
        public string TitleIndex { get; set; }
        public string MessageIndex { get; set; }
    }
}
