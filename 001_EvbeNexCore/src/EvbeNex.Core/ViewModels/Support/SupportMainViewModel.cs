/*
 * Loads guidance topics and each topic's first page of guidances from the tutorial service, stores
 * them on DataModel, and shows one item per topic that has guidances, sorted by name. The
 * constructor clears the unread-answer icon, creates the commands and starts an un-awaited load
 * that reuses topics and guidances already held on DataModel. The refresh command fetches
 * everything again, with a semaphore keeping refreshes one at a time. Items are added through the
 * main-thread dispatcher. Navigation to the tools screen is refused for some users, and activation
 * sets the shared header state.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;

    using MvvmCross.Commands;

    using EvbeNex.Core.Customs;
    using EvbeNex.Core.DataModels;
    using EvbeNex.Core.Services.Inteface;
    using EvbeNex.Core.ViewModels.Base;
    using EvbeNex.Core.ViewModels.Items;
    using EvbeNex.Core.ViewModels.Tools;
    using EvbeNex.Shared.Models;

    using EvbeNex.Core.Enums;
    using EvbeNex.Core.Helpers;

    public class SupportMainViewModel : DetailViewModel
    {
        private readonly ITutorialService _tutorialService;

        private bool _isRefreshing;
        private ObservableCollection<TutorialMainItemViewModel> _supportMainItemViewModels;

        /// <summary>
        /// A semaphore with one slot lets only one refresh run at a time, so a second refresh waits
        /// until the first releases it.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        public SupportMainViewModel(ITutorialService tutorialService)
        {
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            _tutorialService = tutorialService;
            InitCommand();
            // GetData is async void, so the constructor returns before loading finishes and the
            // list fills in as topics arrive.
            GetData();
            ClearShowModelActions();
        }

        #region Properties
        public string ToolSupport
        {
            get
            {
                return Strings["ToolSupport"];
            }
        }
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

        public ObservableCollection<TutorialMainItemViewModel> SupportMainItemViewModels
        {
            get
            {
                return _supportMainItemViewModels;
            }
            set
            {

                _supportMainItemViewModels = value;
                RaisePropertyChanged(() => SupportMainItemViewModels);


            }
        }
        #endregion

        #region Commands

        public MvxCommand RefreshCommand { get; private set; }

        public MvxCommand GoToToolScreenCommand { get; private set; }

        private void InitCommand()
        {
            RefreshCommand = new MvxCommand(OnRefreshCommand);
            GoToToolScreenCommand = new MvxCommand(OnGoToToolScreenCommand);
        }

        /// <summary>
        /// Unlike GetData, this ignores what DataModel already holds: it replaces GuidanceTopics
        /// and fetches each topic's first page again.
        /// </summary>
        private async void OnRefreshCommand()
        {
            await _lock.WaitAsync();

            try
            {
                IsRefreshing = true;

                DataModel.GuidanceTopics = await _tutorialService.GetAll();
                // A new empty collection is assigned before the loop, so the bound list starts
                // empty and grows topic by topic.
                SupportMainItemViewModels = new ObservableCollection<TutorialMainItemViewModel>();

                foreach (var guidanceTopic in DataModel.GuidanceTopics.OrderBy(i => i.Name))
                {
                    guidanceTopic.Guidances = await _tutorialService.GetByTopic(guidanceTopic.Id, 0, ConstVariables.NumberOfTutorialItemsPerLoad);
                    // Topics whose guidances are null or empty get no row; for example, three
                    // topics where one returns zero items give two rows.
                    if (guidanceTopic?.Guidances?.Count > 0)
                    {
                        // Rows are added on the main thread because the view is bound to this
                        // ObservableCollection and receives its change events.
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            SupportMainItemViewModels.Add(new TutorialMainItemViewModel(guidanceTopic));
                        }, true);
                    }
                }

                IsRefreshing = false;
            }
            finally
            {
                // The release sits in finally so an exception from the service does not leave the
                // semaphore held and block every later refresh.
                _lock.Release();
            }
        }

        private void OnGoToToolScreenCommand()
        {
            // A user whose phone number equals this fixed value, or whose username is Guest, gets
            // the LoginRequired message instead of navigation.
            if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
            {
                MasterViewModel.Instance.ShowMessage(Strings["LoginRequired"]);
                return;
            }
            NavigationService.Navigate<ToolsViewModel>();
        }
        #endregion

        private async void GetData()
        {
            MasterViewModel.Instance.ShowIndicator();

            SupportMainItemViewModels = new ObservableCollection<TutorialMainItemViewModel>();
            // Topics are fetched only when none are held yet, so reopening the screen reuses
            // DataModel.GuidanceTopics.
            if (DataModel.GuidanceTopics == null || DataModel.GuidanceTopics.Count == 0)
            {
                DataModel.GuidanceTopics = await _tutorialService.GetAll();
            }
            if (DataModel.GuidanceTopics != null && DataModel.GuidanceTopics.Any())
            {
                foreach (var guidanceTopic in DataModel.GuidanceTopics.OrderBy(i => i.Name))
                {
                    // Guidances already loaded for a topic are kept, so only topics without them
                    // cost a service call.
                    if (guidanceTopic.Guidances == null)
                    {
                        guidanceTopic.Guidances = await _tutorialService.GetByTopic(guidanceTopic.Id, 0, ConstVariables.NumberOfTutorialItemsPerLoad);
                    }
                    if (guidanceTopic?.Guidances?.Count > 0)
                    {
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(() =>
                        {
                            SupportMainItemViewModels.Add(new TutorialMainItemViewModel(guidanceTopic));
                        }, true);
                    }
                }
            }

            SendIndicatorMessage(false);
            MasterViewModel.Instance.HideIndicator();
        }

        #region Events

        /// <summary>
        /// Runs each time the screen becomes active: sets the title from the KnowledgeText key and
        /// hides the unread-answer, add-visit, add-customer and truck search icons.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle("KnowledgeText", true);
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;
        }
        #endregion
    }
}
