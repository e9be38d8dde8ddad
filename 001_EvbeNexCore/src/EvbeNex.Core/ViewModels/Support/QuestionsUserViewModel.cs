/*
 * Shows the current customer's support questions as a paged list. The first page of ten comes from
 * ISupportService, and further pages are appended when the view scrolls to the bottom. GetData
 * resets both the list and the shared DataModel.SupportRequests cache, while GetMoreData extends
 * both, using _questionIndex as the running offset of items already shown. Loading starts from the
 * constructor and again from each OnActive through a background task. The scroll command holds a
 * semaphore so page loads run one at a time.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using MvvmCross.Commands;

    using EvbeNex.Core.Customs;
    using EvbeNex.Core.Services.Inteface;
    using EvbeNex.Core.ViewModels.Base;
    using EvbeNex.Core.ViewModels.Items;
    using EvbeNex.Core.ViewModels.Tools;
    using System.Threading;
    using System.Linq;
    using EvbeNex.Core.Enums;

    public class QuestionsUserViewModel : ChildDetailViewModel
    {
        /// <summary>
        /// Held by OnScrollToBottomCommand so two scroll events cannot both read the same
        /// _questionIndex and load the same page twice.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        #region fields

        /// <summary>
        /// Count of questions loaded so far. It is the offset for the next page request, and its
        /// remainder by 10 tells whether the last page was full.
        /// </summary>
        private int _questionIndex;
        private bool _isRefreshing;
        private ObservableCollection<QuestionItemViewModel> _questionItemViewModels;

        protected ISupportService _supportService { get; set; }

        #endregion

        public QuestionsUserViewModel(ISupportService supportService)
        {
            // Commands are created before loading starts so bindings find them already set.
            InitCommand();
            _supportService = supportService;
            WaitForGetData();
        }
        #region properties
        public string SendQuestion
        {
            get
            {
                return Strings["SendNewQuestionTitle"];
            }
        }

        public MvxCommand SendQuestionCommand
        {
            get
            {
                // A new command object is built on every read of this property.
                return new MvxLockedButtonCommand(OnSendQuestionCommand);
            }
        }

        #endregion
        #region utilitite methods
    
            /// <summary>
            /// Starts a fire-and-forget load on a thread-pool task, so the caller returns at once.
            /// IsRefreshing stays true through the 300 ms pause until GetData finishes or fails,
            /// and any exception is only written to debug output.
            /// </summary>
            private void WaitForGetData()
            {
                try
                {
                    Task.Run(async () =>
                    {
                        IsRefreshing = true;
                        try
                        {
                            await Task.Delay(300);

                            await GetData();
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Debug.WriteLine(ex);
                        }
                        finally
                        {
                            IsRefreshing = false;
                        }
                    });
                }
                catch (AggregateException ex)
                {
                }
            }
        private void OnSendQuestionCommand()
        {
            // Records in the shared DataModel that the new-question screen was reached from this
            // list.
            DataModel.JumpFromToQuestionView = JumpFromToQuestionView.QuestionUserView;
            NavigationService.Navigate<QuestionNewViewModel>();
        }
        public async Task GetMoreData()
        {
            // A partial last page means no more questions exist: with 13 loaded, 13 % 10 = 3 and
            // the call returns without requesting anything.
            if (_questionIndex % 10 != 0)
            {
                return;
            }
            List<Shared.Models.SupportRequest> nextItems = new List<Shared.Models.SupportRequest>();
            // Prefers questions already held in DataModel.SupportRequests beyond the current
            // offset; otherwise it asks the service.
            if (DataModel.SupportRequests != null && DataModel.SupportRequests.Count > _questionIndex)
            {
                nextItems = DataModel.QuestionsFromIndex(_questionIndex, 10);
                _questionIndex += nextItems.Count;
                // Tops up a short batch from the service. If the cache yielded 4 items from offset
                // 10, the index becomes 14, 14 % 10 = 4, so 6 more are requested from offset 14.
                if(_questionIndex%10 != 0)
                {
                    var remainingCount = 10 - (_questionIndex % 10);
                    var questions = await _supportService.GetSupportsByCustomer(_questionIndex, remainingCount);
                    if(questions != null && questions.Any())
                    {
                        _questionIndex += questions.Count;
                        nextItems.AddRange(questions);
                    }
                }
                foreach (var question in nextItems)
                {
                    DataModel.SupportRequests.Add(question);
                }
            }
            else
            {
                nextItems = await _supportService.GetSupportsByCustomer(_questionIndex, 10);
                if (nextItems != null && nextItems.Any())
                {
                    _questionIndex += nextItems.Count;
                    foreach (var question in nextItems)
                    {
                        DataModel.SupportRequests.Add(question);
                    }
                }
            }
            // A null service result counts as an empty batch. The collection is rebuilt from the
            // old items plus the new ones and assigned as a new instance.
            var listQuestion = (nextItems ?? new List<Shared.Models.SupportRequest>()).Select(question => new QuestionItemViewModel(question));
            QuestionItemViewModels = new ObservableCollection<QuestionItemViewModel>((QuestionItemViewModels ?? Enumerable.Empty<QuestionItemViewModel>()).Concat(listQuestion));

        }
        private async Task GetData()
        {
            // The first page is always offset 0, size 10. A null result becomes an empty list, so
            // the offset and the cache start at zero.
            var questions = await _supportService.GetSupportsByCustomer(0, 10) ?? new List<Shared.Models.SupportRequest>();
            _questionIndex = questions.Count;
            DataModel.SupportRequests = questions;
            QuestionItemViewModels = new ObservableCollection<QuestionItemViewModel>(questions.Select(question => new QuestionItemViewModel(question)));
        }
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Leaving the screen hides the master search bar.
            MasterViewModel.Instance.IsSearchShown = false;
        }
        #endregion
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

        public MvxLockedButtonCommand RefreshCommand { get; private set; }

        public MvxLockedButtonCommand ScrollToBottomCommand { get; private set; }


        
                private void InitCommand()
                {
                    RefreshCommand = new MvxLockedButtonCommand(OnRefreshCommand);
                    ScrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand);
                }
        private async void OnRefreshCommand()
        {
            IsRefreshing = true;
            await GetData();
            IsRefreshing = false;
        }

        private async void OnScrollToBottomCommand()
        {
            // Waits rather than skips, so rapid scroll events queue up and each sees the offset
            // left by the previous one.
            await _lock.WaitAsync();

            try
            {
                await GetMoreData();
            }
            finally
            {
                _lock.Release();
            }
        }
        #endregion
        #region event

        protected override void UnRegisterEvent()
        {
        }


        #endregion

        public override void OnActive()
        {
            base.OnActive();
            // Each activation reloads the first page, discarding any appended pages.
            WaitForGetData();
            MasterViewModel.Instance.UpdateTitle("ContactEvbeNex", true);
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.LeftIconType = Enums.MenuIcon.Back;
        }
    }


}
