/*
 * Edits an order filter on a child screen. Prepare keeps the OrderFilter it receives and builds
 * two rows, status then creator, each wired to a popup handler. Each handler writes its choice
 * straight into that filter object and refreshes the matching row's FilterValue by index. Apply
 * returns the filter as it stands; Reset first calls Reset on it; both then close the screen.
 * Prepare must run before any command, because every handler reads _filter and indexes
 * FilterItemViewModels.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.ViewModels.Orders
{
    public class OrderFilterViewModel : ChildDetailViewModel<OrderFilter, OrderFilter>
    {
        /// <summary>
        /// Handlers change this instance in place, not a copy, so the object passed to Prepare
        /// holds each choice as soon as it is made.
        /// </summary>
        private OrderFilter _filter;

        /// <summary>
        /// Prepare fixes the row order: index 0 is status and index 1 is creator, and the handlers
        /// update rows by those indexes.
        /// </summary>
        private ObservableCollection<FilterOrderItemViewModel> _filterItemViewModel;

        #region Inline Commands

        private ICommand _chooseStatusCommand;
        private ICommand _chooseCreatorCommand;
        private ICommand _applyFilterCommand;
        private ICommand _resetFilterCommand;

        #endregion Inline Commands

        #region Filter Properties

        private string AllText => Strings["All"];

        public string FilterReset => Strings["FilterReset"];

        #endregion Filter Properties

        #region Public Properties

        public string FilterTitle => Strings["FilterOrder"].ToUpper();

        public ObservableCollection<FilterOrderItemViewModel> FilterItemViewModels
        {
            get => _filterItemViewModel;
            set
            {
                _filterItemViewModel = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }

        #endregion Public Properties

        #region Command Properties

        public ICommand ChooseStatusCommand =>
            _chooseStatusCommand ?? (_chooseStatusCommand = new MvxLockedButtonCommand(OnChooseStatusCommand));

        public ICommand ChooseCreatorCommand =>
            _chooseCreatorCommand ?? (_chooseCreatorCommand = new MvxLockedButtonCommand(OnChooseCreatorCommand));

        public ICommand ApplyFilterCommand =>
            _applyFilterCommand ?? (_applyFilterCommand = new MvxLockedButtonCommand(OnApplyFilterCommand));

        public ICommand ResetFilterCommand =>
            _resetFilterCommand ?? (_resetFilterCommand = new MvxLockedButtonCommand(OnResetFilterCommand));

        #endregion Command Properties

        #region Lifecycle

        public override void Prepare(OrderFilter filter)
        {
            _filter = filter;

            // When HasCreatorFilter is true, CreatorId must match an entry in AvailableCreators,
            // or First throws InvalidOperationException; otherwise the creator row shows the All
            // label.
            FilterItemViewModels = new ObservableCollection<FilterOrderItemViewModel>
            {
                new FilterOrderItemViewModel(OnChooseStatusCommand)
                {
                    FilterTitle = Strings["FilterStatus"],
                    FilterValue = OrderHelper.GetOrderStatusText(_filter.Status),
                },
                new FilterOrderItemViewModel(OnChooseCreatorCommand)
                {
                    FilterTitle = Strings["FilterCreator"],
                    FilterValue = filter.HasCreatorFilter ? filter.AvailableCreators.First(u => u.Id == _filter.CreatorId).Name : AllText
                },
            };
        }

        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle(Strings["Filter"].ToUpper(), false);
        }

        #endregion Lifecycle    

        #region Event handlers

        private async void OnChooseStatusCommand()
        {
            // The popup opens on the current status; if the same status comes back, neither the
            // filter nor the row changes.
            var result = await NavigationService.Navigate<PopupOrderStatusViewModel, OrderStatus, OrderStatus>(_filter.Status);
            if (result != _filter.Status)
            {
                _filter.Status = result;
                FilterItemViewModels[0].FilterValue = OrderHelper.GetOrderStatusText(_filter.Status);
            }
        }

        private async void OnChooseCreatorCommand()
        {
            // Builds one popup entry per available creator and marks the one whose Id equals
            // CreatorId; with no creator filter, the All entry carries the selection instead.
            var creators = _filter.AvailableCreators
                .Select(u => new PopupOrderCreatorItemViewModel
                {
                    Id = u.Id,
                    Name = u.Name,
                    IsSelected = _filter.CreatorId == u.Id
                })
                .ToList();

            // Id for the All entry; a result carrying this id is turned back into a null CreatorId
            // below, which is how no creator filter is stored.
            var allItemId = Guid.Empty;
            var allCreatorItem = new PopupOrderCreatorItemViewModel
            {
                Id = allItemId,
                Name = AllText,
                IsSelected = !_filter.HasCreatorFilter,
                IsAll = true
            };

            // Inserting at index 0 puts All ahead of the named creators in the popup.
            creators.Insert(0, allCreatorItem);

            var result = await NavigationService.Navigate<PopupOrderCreatorViewModel, IEnumerable<PopupOrderCreatorItemViewModel>, PopupOrderCreatorItemViewModel>(creators);
            // A null result means the popup returned no entry, so the filter and the row stay as
            // they were.
            if (result == null)
            {
                return;
            }

            _filter.CreatorId = result.Id;
            if (_filter.CreatorId == allItemId)
            {
                _filter.CreatorId = null;
            }

            // The row shows the chosen entry's name, so picking All shows the All label again.
            FilterItemViewModels[1].FilterValue = result.Name;
        }

        /// <summary>
        /// Reset runs on the same filter object before it is returned, so the caller receives the
        /// cleared values.
        /// </summary>
        private void OnResetFilterCommand()
        {
            _filter.Reset();
            SetResult(_filter);
            Close();
        }

        private void OnApplyFilterCommand()
        {
            SetResult(_filter);
            Close();
        }

        #endregion Event handlers

        protected override void UnRegisterEvent()
        {
        }
    }
}
