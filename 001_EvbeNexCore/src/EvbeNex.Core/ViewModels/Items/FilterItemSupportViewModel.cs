/*
 * Builds one row of the support-request filter panel, one row each for status, time and vote. It
 * keeps its own int-based id, title and value instead of using the Guid-based filter base. When
 * created, a row copies its displayed value from the matching entry in
 * DataModel.CurrentFilterItemSupport, if there is one. When tapped, it tells the owner which
 * filter was chosen and navigates to the popup for that filter type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterItemSupportViewModel : BaseItemViewModel
    {
        private Action<SupportFilter> _filterSelected;

        /// <summary>
        /// The option rows offered for this filter. They are handed in by the owner and exposed
        /// with change notification.
        /// </summary>
        private List<FilterOptionSupportItemViewModel> _filterOptionItemViewModel;
        private string _filterTitle;
        private string _filterValue;

        public FilterItemSupportViewModel(Action<SupportFilter> filterSelected, SupportFilter filterType, List<FilterOptionSupportItemViewModel> filterOptionItemViewModels)
        {
            _filterSelected = filterSelected;
            FilterOptionItemViewModels = filterOptionItemViewModels;
            SupportFilterType = filterType;
            // Written to the field directly because the row is still being built. The localized
            // "All" remains unless a stored entry of the same type is found below.
            _filterValue = Strings["All"];
            FilterId = 0;
            switch (filterType)
            {
                case SupportFilter.Status:
                    FilterTitle = Strings["FilterStatus"];
                    // Both checks are needed: the stored list may be null, or it may hold no entry
                    // of this type, and either case keeps "All".
                    if (DataModel.CurrentFilterItemSupport != null) if (DataModel.CurrentFilterItemSupport.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status) != null)
                        {
                            // Reuses the value text of the previously stored row of the same type,
                            // so reopening the panel shows the earlier choice. For example, a
                            // stored Status row showing "Done" makes this row show "Done".
                            FilterValue = DataModel.CurrentFilterItemSupport.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status).FilterValue;
                        }
                    break;
                case SupportFilter.Time:
                    FilterTitle = Strings["FilterTime"];
                    if (DataModel.CurrentFilterItemSupport != null) if (DataModel.CurrentFilterItemSupport.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time) != null)
                        {
                            FilterValue = DataModel.CurrentFilterItemSupport.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time).FilterValue;
                        }
                    break;
                case SupportFilter.Vote:
                    FilterTitle = Strings["FilterVote"];
                    if (DataModel.CurrentFilterItemSupport != null) if (DataModel.CurrentFilterItemSupport.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote) != null)
                        {
                            FilterValue = DataModel.CurrentFilterItemSupport.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote).FilterValue;
                        }

                    break;
            }
        }

        /// <summary>
        /// Builds a bare row holding only an id and a value. It sets no callback, title or type, so
        /// SupportFilterType keeps its enum default.
        /// </summary>
        public FilterItemSupportViewModel(int id, string value)
        {
            FilterId = id;
            FilterValue = value;
        }

        protected override void OnItemClick()
        {
            // The callback runs before navigation, so the owner records the active filter type
            // before the popup opens.
            _filterSelected.Invoke(SupportFilterType);
            switch (SupportFilterType)
            {
                case SupportFilter.Status:
                    NavigationService.Navigate<PopupFilterStatusViewModel>();
                    break;
                case SupportFilter.Time:
                    NavigationService.Navigate<PopupFilterTimeViewModel>();
                    break;
                case SupportFilter.Vote:
                    NavigationService.Navigate<PopupFilterVoteViewModel>();
                    break;
            }
        }

        public List<FilterOptionSupportItemViewModel> FilterOptionItemViewModels
        {
            get
            {
                return _filterOptionItemViewModel;
            }

            set
            {
                _filterOptionItemViewModel = value;
                RaisePropertyChanged(() => FilterOptionItemViewModels);
            }
        }

        public SupportFilter SupportFilterType { get; private set; }

        /// <summary>
        /// Int-based, unlike the Guid FilterId of the product and tutorial rows. It starts at 0 in
        /// the main constructor.
        /// </summary>
        public int FilterId { get; set; }

        public string FilterTitle
        {
            get
            {
                return _filterTitle;
            }

            set
            {
                _filterTitle = value;
                RaisePropertyChanged(() => FilterTitle);
            }
        }

        public string FilterValue
        {
            get
            {
                return _filterValue;
            }

            set
            {
                _filterValue = value;
                RaisePropertyChanged(() => FilterValue);
            }
        }
    }
}
