/*
 * Shows the current pro user's e-invoices in pages of ConstVariables.NumberOfEinvoiceItemsPerLoad,
 * bound through EInvoiceItemViewModels. Each activation or refresh command reloads the first page
 * and replaces the collection, and the scroll-to-bottom command appends the next page from offset
 * _index. It keeps no shared cache and subscribes to no events, so UnRegisterEvent has nothing to
 * undo.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;
using EvbeNex.Core.Enums;

#endregion

namespace EvbeNex.Core.ViewModels.CustomerPro
{
    public class EInvoiceNotificationsViewModel : ChildDetailViewModel
    {
        /// <summary>
        /// Serializes scroll-to-bottom loads so each one reads _index only after the previous one
        /// has advanced it.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
        private readonly IEInvoiceService _eInvoiceService;
        private int _index;
        private MvxObservableCollection<EInvoiceItemViewModel> _eInvoiceItemViewModels;
        private bool _isRefreshing;
        private bool _isEInvoiceListShown;
        private MvxLockedButtonCommand _refreshCommand;
        private MvxLockedButtonCommand _scrollToBottomCommand;

        public MvxObservableCollection<EInvoiceItemViewModel> EInvoiceItemViewModels
        {
            get => _eInvoiceItemViewModels;
            set => SetProperty(ref _eInvoiceItemViewModels, value);
        }
        
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        public bool IsEInvoiceListShown
        {
            get => _isEInvoiceListShown;
            set => SetProperty(ref _isEInvoiceListShown, value);
        }

        public string NoEInvoiceText => Strings["NoEInvoiceText"];

        public MvxLockedButtonCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxLockedButtonCommand(OnRefreshCommandHandler));
        public MvxLockedButtonCommand ScrollToBottomCommand => _scrollToBottomCommand ?? (_scrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommandHandler));
        
        public EInvoiceNotificationsViewModel(
            IEInvoiceService eInvoiceService)
        {
            _eInvoiceService = eInvoiceService;
        }

        public override void OnActive()
        {
            base.OnActive();
            // Started without awaiting; the title and icon settings below apply immediately.
            RefreshEInvoiceNotifications().ConfigureAwait(true);
            MasterViewModel.Instance.UpdateTitle("EInvoiceNotifications");
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.LeftIconType = MenuIcon.Back;
            MasterViewModel.Instance.IsCartIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }
        
        private async Task RefreshEInvoiceNotifications()
        {
            IsRefreshing = true;
            // Reset first so that, if GetEInvoices gets null, the offset stays at 0 rather than at
            // the end of the old pages.
            _index = 0;
            await GetEInvoices();
            IsRefreshing = false;
        }

        private async Task GetEInvoices()
        {
            var eInvoices = await _eInvoiceService.GetEInvoiceByRange(DataModel.CurrentUser.ProUserId, 0, ConstVariables.NumberOfEinvoiceItemsPerLoad);
            // The service returns the list itself; null leaves the current collection in place but
            // still hides it through IsEInvoiceListShown.
            if (eInvoices != null)
            {
                // E.g. a first page of 7 items sets _index to 7, the offset of the next scroll
                // request.
                _index = eInvoices.Count;
                EInvoiceItemViewModels = new MvxObservableCollection<EInvoiceItemViewModel>(
                    eInvoices.Select(m => new EInvoiceItemViewModel(m))
                );
            }
            // Both a null result and an empty page show the no-e-invoice text instead of the list.
            IsEInvoiceListShown = eInvoices != null && eInvoices.Any();
        }
        
        private async void OnScrollToBottomCommandHandler()
        {
            await _lock.WaitAsync();
            try
            {
                // The refreshing indicator is also shown while a further page loads.
                IsRefreshing = true;
                var eInvoices = await _eInvoiceService.GetEInvoiceByRange(DataModel.CurrentUser.ProUserId, _index, ConstVariables.NumberOfEinvoiceItemsPerLoad);
                if (eInvoices != null && eInvoices.Any())
                {
                    // Appends to the existing collection rather than rebuilding it, without
                    // sorting or removing duplicates, so items stay in the order the pages
                    // arrived.
                    EInvoiceItemViewModels.AddRange(
                        eInvoices.Select(m => new EInvoiceItemViewModel(m))
                    );
                    // Only a non-empty page moves the offset, so after an empty response the next
                    // scroll asks for the same offset again.
                    _index += eInvoices.Count;
                }
                IsRefreshing = false;
            }
            finally { _lock.Release(); }
        }
        
        private async void OnRefreshCommandHandler()
        {
            await RefreshEInvoiceNotifications();
        }

        protected override void UnRegisterEvent() { }
    }
}
