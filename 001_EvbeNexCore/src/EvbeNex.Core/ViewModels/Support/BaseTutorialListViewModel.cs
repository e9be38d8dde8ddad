/*
 * Base list view model for the tutorials of a guidance topic: it holds a bindable collection of
 * tutorial item view models and a refreshing flag, and exposes refresh and scroll-to-bottom
 * commands whose handlers are empty virtual hooks for subclasses to fill in. Commands are built
 * from the constructor through the virtual InitCommand.
 */
using System.Collections.ObjectModel;
using MvvmCross.Commands;
using EvbeNex.Core.Messages;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels.Support
{
    public class BaseTutorialListViewModel : ChildDetailViewModel<GuidanceTopic>
    {
        #region Const&Readonly

        protected int LoadedCount;

        #endregion

        #region Fields

        private ObservableCollection<TutorialItemViewModel> _tutorialItemViewModels;
        private bool _isRefreshing;

        #endregion

        #region Propertíe

        public ObservableCollection<TutorialItemViewModel> TutorialItemViewModels
        {
            get => this._tutorialItemViewModels;
            // SetProperty raises a change notification only when the new value differs from the
            // stored one.
            set => this.SetProperty(ref this._tutorialItemViewModels, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                // Unlike the collection property, this setter raises a notification even when the
                // value is unchanged.
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }
        #endregion

        #region Commands

        public MvxCommand RefreshCommand { get; private set; }
        public MvxCommand ScrollToBottomCommand { get; private set; }

        #endregion

        #region Constructor

        public BaseTutorialListViewModel()
        {
            // Virtual call from the base constructor: an override runs before the derived
            // constructor body, so it must not rely on fields that body assigns.
            InitCommand();
        }

        #endregion

        #region Protected

        /// <summary>
        /// Overrides should call this base version first, or RefreshCommand and
        /// ScrollToBottomCommand stay null.
        /// </summary>
        protected virtual void InitCommand()
        {
            RefreshCommand = new MvxCommand(OnRefreshCommand);
            ScrollToBottomCommand = new MvxCommand(OnScrollToBottomCommand);
        }

        protected virtual void OnScrollToBottomCommand()
        {
        }

        protected virtual void OnRefreshCommand()
        {
        }

        #endregion

        #region Override

        /// <summary>
        /// The navigation parameter is ignored here.
        /// </summary>
        public override void Prepare(GuidanceTopic parameter)
        {
        }

        protected override void UnRegisterEvent()
        {
        }


        #endregion
    }
}
