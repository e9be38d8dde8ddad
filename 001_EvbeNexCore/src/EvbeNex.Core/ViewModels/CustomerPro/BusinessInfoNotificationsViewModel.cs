/*
 * Shows a paged list of promotions for the current pro user, kept in the shared
 * DataModel.Promotions cache and mirrored into PromotionItemViewModels for binding. The
 * constructor fills the list from the cache or from a first page of 10. Activation and the
 * promotion-received event reload the first page and the unread count. The scroll-to-bottom
 * command appends the next page starting at _index, which holds how many items have been fetched
 * so far and is the offset of the next request, so paths that replace or extend the list reset or
 * advance it. The event subscription made in the constructor is removed in UnRegisterEvent.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Enums;

#endregion

namespace EvbeNex.Core.ViewModels.CustomerPro
{
    public class BusinessInfoNotificationsViewModel : ChildDetailViewModel
    {
        /// <summary>
        /// Lets only one page load run at a time, so two quick scroll events cannot both read the
        /// same _index and fetch the same page twice.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private readonly IPromotionService _promotionService;
        private readonly IEventDataTransferHelper _eventDataTransferHelper;
        private int _index;
        private ObservableCollection<PromotionItemViewModel> _promotionItemViewModels;
        private bool _isRefreshing;
        private bool _isPromotionListShown;
        private MvxLockedButtonCommand _refreshCommand;
        private MvxLockedButtonCommand _scrollToBottomCommand;

        public string NoPromotionText => Strings["NoPromotionText"];
        public string CombinedText1 => Strings["CombinedText1"];
        public string CombinedText2 => Strings["CombinedText2"];

        public ObservableCollection<PromotionItemViewModel> PromotionItemViewModels
        {
            get => _promotionItemViewModels;
            set => SetProperty(ref _promotionItemViewModels, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public bool IsPromotionListShown
        {
            get => _isPromotionListShown;
            set => SetProperty(ref _isPromotionListShown, value);
        }

        public MvxLockedButtonCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommandHandler));
        public MvxLockedButtonCommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommandHandler));

        public BusinessInfoNotificationsViewModel(
            IPromotionService promotionService, 
            IEventDataTransferHelper eventDataTransferHelper)
        {
            _promotionService = promotionService;
            _eventDataTransferHelper = eventDataTransferHelper;
            // Starts true so the list, not the empty-state text, is shown until GetPromotions has
            // checked the cache.
            IsPromotionListShown = true;
            // InitItem is async void, so the constructor returns before its request finishes;
            // PromotionItemViewModels stays null until then, and for good if that request is not
            // OK.
            InitItem();
            _eventDataTransferHelper.PromotionReceiveHandler += OnPromotionReceiveHandler;
        }

        public override void OnActive()
        {
            base.OnActive();
            // The refresh is started but not awaited, so the title and icons below are set at once
            // while the request runs.
            RefreshPromotions().ConfigureAwait(true);
            MasterViewModel.Instance.UpdateTitle("BusinessInfo");
            MasterViewModel.Instance.IsUnreadAnswerIconShown = true;
            MasterViewModel.Instance.LeftIconType = MenuIcon.Back;
            MasterViewModel.Instance.IsCartIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        private async void InitItem()
        {
            // A non-empty cache is reused as is; only an empty or missing cache triggers a request
            // for the first 10 items.
            if (DataModel.Promotions == null || DataModel.Promotions.Count == 0)
            {
                var promotionResponse = await _promotionService.GetPromotionByRange(DataModel.CurrentUser.ProUserId, 0, 10);
                if (promotionResponse.StatusCode != System.Net.HttpStatusCode.OK)
                    return;
                DataModel.Promotions = promotionResponse.Data;
            }
            if (DataModel.Promotions != null)
            {
                PromotionItemViewModels = new ObservableCollection<PromotionItemViewModel>(
                    DataModel.Promotions.Select(m => new PromotionItemViewModel(m))
                    );
                // E.g. 10 cached items set _index to 10, so the next scroll asks for items from
                // offset 10.
                _index = DataModel.Promotions.Count;
            }

        }
        private async void OnPromotionReceiveHandler(object sender, EventArgs e)
        {
            await RefreshPromotions();
        }
        private async void OnRefreshCommandHandler()
        {
            await RefreshPromotions();
        }
        private async Task RefreshPromotions()
        {
            IsRefreshing = true;
            await GetPromotions();
            IsRefreshing = false;
        }

        private async void OnScrollToBottomCommandHandler()
        {
            await _lock.WaitAsync();
            try
            {
                var promotionResponse = await _promotionService.GetPromotionByRange(DataModel.CurrentUser.ProUserId, _index, 10);
                if (promotionResponse.StatusCode != System.Net.HttpStatusCode.OK)
                    return;
                var promotions = promotionResponse.Data;
                if (promotions != null && promotions.Any())
                {
                    // Union drops items equal to ones already cached, and the result is re-sorted
                    // newest first by CreatedTime before the whole bound collection is rebuilt
                    // from it.
                    DataModel.Promotions = (DataModel.Promotions ?? new List<Promotion>()).Union(promotions).OrderByDescending(m => m.CreatedTime).ToList();
                    PromotionItemViewModels = new ObservableCollection<PromotionItemViewModel>(
                        DataModel.Promotions.Select(m => new PromotionItemViewModel(m))
                    );
                    // Advances by the number fetched, not the number kept after Union: with _index
                    // 10 and 10 items returned, the next request starts at 20.
                    _index += promotions.Count;
                }
            }
            finally { _lock.Release(); }
        }

        private async Task GetPromotions()
        {
            // Without a current user nothing is fetched, and only the empty-state flag is
            // recomputed from the cache.
            if (DataModel.CurrentUser != null)
            {
                var promotionResponse =
                    await _promotionService.GetPromotionByRange(DataModel.CurrentUser.ProUserId, 0, 10);
                if (promotionResponse.StatusCode != System.Net.HttpStatusCode.OK)
                    return;
                var promotions = promotionResponse.Data;
                if (promotions != null)
                {
                    // A refresh restarts paging: the first page replaces both the bound list and
                    // the cache, and _index becomes its size.
                    _index = promotions.Count;
                    PromotionItemViewModels = new ObservableCollection<PromotionItemViewModel>(
                        promotions.Select(m => new PromotionItemViewModel(m))
                    );
                    DataModel.Promotions = promotions;
                }

                var unreadPromotionResponse = await _promotionService.GetUnreadTopic();
                // A failed unread-count request returns before IsPromotionListShown is updated,
                // leaving its previous value.
                if (unreadPromotionResponse.StatusCode != System.Net.HttpStatusCode.OK)
                    return;
                DataModel.ProNotificationAmount = unreadPromotionResponse.Data;
            }
            if (DataModel.Promotions == null)
            {
                // An empty list replaces a missing cache so the Any check below has a list to work
                // on.
                DataModel.Promotions = new List<Promotion>();
            }      
            IsPromotionListShown = DataModel.Promotions.Any();
        }

        protected override void UnRegisterEvent()
        {
            // Detaches the handler added in the constructor so the helper no longer triggers
            // refreshes on this view model.
            _eventDataTransferHelper.PromotionReceiveHandler -= OnPromotionReceiveHandler;
        }
    }
}
