/*
 * Shows a paged list of account-receivable entries for the current user and sets the master
 * screen's title and icons when the view becomes active. Activation and the refresh command both
 * reload the first page of ten through GetAccountReceivables, which replaces the whole collection
 * and resets the paging offset _index. The scroll-to-bottom command fetches the next ten from
 * _index, appends them and moves _index forward, with _lock letting only one append run at a time.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.CustomerPro
{
    public class AccountReceivableNotificationsViewModel : ChildDetailViewModel
    {
        private readonly IAccountReceivableService _accountReceivableService;
        /// <summary>
        /// Allows one holder at a time and is taken only by the scroll handler, so two quick scroll
        /// triggers cannot both read the same _index and load the same page twice.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        public AccountReceivableNotificationsViewModel(IAccountReceivableService accountReceivableService)
        {
            _accountReceivableService = accountReceivableService;
        }

        public override void OnActive()
        {
            base.OnActive();
            // The returned task is not awaited, so the title and icon changes below are applied at
            // once while the first page loads.
            RefreshAccountReceivableNotifications().ConfigureAwait(true);
            MasterViewModel.Instance.UpdateTitle(StringKey.AccountReceivable,true);
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.LeftIconType = MenuIcon.Back;
            MasterViewModel.Instance.IsCartIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        /// <summary>
        /// Number of entries loaded so far, used as the offset for the next page request; refresh
        /// resets it to 0.
        /// </summary>
        private int _index;

        private async Task RefreshAccountReceivableNotifications()
        {
            IsRefreshing = true;
            _index = 0;
            await GetAccountReceivables();
            IsRefreshing = false;
        }

        private async Task GetAccountReceivables()
        {
            // Always asks for offset 0 and count 10. A null result keeps the current collection
            // and leaves _index at 0; an empty list replaces the collection with an empty one and
            // hides the list.
            var accountReceivableList = await _accountReceivableService.GetAccountReceivableByRange(DataModel.CurrentUser.ProUserId, 0, 10);
            if (accountReceivableList != null)
            {
                _index = accountReceivableList.Count;
                AccountReceivableItemViewModels = new ObservableCollection<AccountReceivableItemViewModel>(accountReceivableList.Select(m =>
                  new AccountReceivableItemViewModel(m)));
            }

            IsAccountReceivableListShown = accountReceivableList != null && accountReceivableList.Any();
        }

        private ObservableCollection<AccountReceivableItemViewModel> _accountReceivableItemViewModels;
        public ObservableCollection<AccountReceivableItemViewModel> AccountReceivableItemViewModels
        {
            get => _accountReceivableItemViewModels;
            set => SetProperty(ref _accountReceivableItemViewModels, value);
        }

        private bool _isRefreshing;

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        private bool _isAccountReceivableListShown;

        public bool IsAccountReceivableListShown
        {
            get => _isAccountReceivableListShown;
            set => SetProperty(ref _isAccountReceivableListShown, value);
        }

        private MvxLockedButtonCommand _refreshCommand;
        public MvxLockedButtonCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommandHandler));

        private MvxLockedButtonCommand _scrollToBottomCommand;
        public MvxLockedButtonCommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommandHandler));

        private async void OnScrollToBottomCommandHandler()
        {
            await _lock.WaitAsync();
            try
            {
                IsRefreshing = true;
                // Example: a first page of 10 left _index at 10, so this asks for offset 10; if 7
                // come back the list grows to 17 and _index becomes 17. A null or empty page
                // changes nothing, so the next scroll asks for the same offset.
                var accountReceivableList = await _accountReceivableService.GetAccountReceivableByRange(DataModel.CurrentUser.ProUserId, _index, 10);
                if (accountReceivableList != null && accountReceivableList.Any())
                {
                    // Builds a new collection from the old items followed by the new ones, so the
                    // bound property is replaced as a whole; a null current collection counts as
                    // empty.
                    AccountReceivableItemViewModels = new ObservableCollection<AccountReceivableItemViewModel>((AccountReceivableItemViewModels ?? Enumerable.Empty<AccountReceivableItemViewModel>()).Concat(accountReceivableList.Select(m => new AccountReceivableItemViewModel(m))));
                    _index += accountReceivableList.Count;
                }

                IsRefreshing = false;
            }
            finally
            {
                _lock.Release();
            }
        }

        private async void OnRefreshCommandHandler()
        {
            await RefreshAccountReceivableNotifications();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
