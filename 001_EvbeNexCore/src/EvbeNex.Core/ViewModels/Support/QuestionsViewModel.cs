/*
 * Base view model for question lists, supplying refresh and scroll-to-bottom commands, an
 * IsRefreshing flag and a bound QuestionItemViewModels collection. The actual loading is left to
 * subclasses through the RefreshData and GetMoreData hooks, which do nothing here.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using MvvmCross.Commands;

    using System;
    using System.Collections.ObjectModel;
    using System.Threading;

    using EvbeNex.Core.Customs;
    using EvbeNex.Core.Services.Inteface;
    using EvbeNex.Core.ViewModels.Base;
    using EvbeNex.Core.ViewModels.Items;
    using EvbeNex.Shared.Models;
    using EvbeNex.Core.Enums;

    public class QuestionsViewModel : DetailViewModel
    {
        /// <summary>
        /// Serializes the GetMoreData calls started by OnScrollToBottomCommand.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        #region fields
        private bool _isRefreshing;
        private ObservableCollection<QuestionItemViewModel> _questionItemViewModels;

        protected ISupportService SupportService { get; set; }

        #endregion

        public QuestionsViewModel(ISupportService supportService)
        {
            SupportService = supportService;
            InitCommand();
        }
        #region properties


        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;

                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public ObservableCollection<QuestionItemViewModel> QuestionItemViewModels
        {
            get
            {
                return _questionItemViewModels;
            }
            set
            {
                SetProperty(ref _questionItemViewModels, value);
            }
        }

        #endregion

        #region commands

        public MvxCommand RefreshCommand { get; private set; }

        public MvxCommand ScrollToBottomCommand { get; private set; }


        private void InitCommand()
        {
            RefreshCommand = new MvxCommand(OnRefreshCommand);
            ScrollToBottomCommand = new MvxCommand(OnScrollToBottomCommand);
        }
        private void OnRefreshCommand()
        {
            // Nothing in this class sets IsRefreshing back to false, so an override of RefreshData
            // has to clear it when its load ends.
            IsRefreshing = true;

            RefreshData();
        }
        public override void OnActive()
        {
            base.OnActive();
            // Hides the truck search-area icon on the shared master view model whenever this
            // screen becomes active.
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;
        }
        private async void OnScrollToBottomCommand()
        {
            await _lock.WaitAsync();

            try
            {
                // GetMoreData is synchronous, so the lock is held only while the call itself runs;
                // any asynchronous work it starts continues after release.
                GetMoreData();
            }
            finally
            {
                _lock.Release();
            }
        }

        protected virtual void RefreshData()
        {
        }
        protected virtual void GetMoreData()
        {
        }
        #endregion
        #region event

        protected override void UnRegisterEvent()
        {
        }


        #endregion

    }


}
