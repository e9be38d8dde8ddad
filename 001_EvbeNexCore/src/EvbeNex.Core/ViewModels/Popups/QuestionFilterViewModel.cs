/*
 * Edits a filter over support questions on three dimensions (status, time and vote) plus a
 * free-text content value, and returns the chosen SupportRequestFilter as the result. The
 * constructor restores the previous choices from the shared DataModel and a static content string,
 * then builds three filter rows. Choosing a row (OnFilterSelected) rebuilds the option list for
 * that dimension and records which dimension is active. A DataModel ItemFilterSupportReceived
 * event then passes the picked option id to OnConfirmPopupCommand, which updates that row's label
 * and id. Apply writes the selection back to DataModel and the static field, and Reset clears
 * both.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class QuestionFilterViewModel : ChildDetailViewModel<SupportRequestFilter, object>
    {
        /// <summary>
        /// Static, so the typed content text outlives this instance and is restored by the next
        /// one's constructor; it is set on apply and nulled on reset.
        /// </summary>
        public static string _curentFilterContentValue;
        private string _filterContentValue;
        private ObservableCollection<FilterItemSupportViewModel> _filterItemViewModel;
        private List<FilterOptionSupportItemViewModel> _filterOptionItemViewModel;
        private SupportFilter _supportFilterType;
        private QuestionMessage _questionMessage;
        private SupportRequestFilter _supportRequestFilter;
        /// <summary>
        /// The constructor reads DataModel before Prepare runs, so the restored state comes from
        /// the shared model and not from the Prepare parameter; the Temp fields receive copies of
        /// the applied enum filters.
        /// </summary>
        public QuestionFilterViewModel()
        {
            FilterContentValue = _curentFilterContentValue;

            DataModel.TempFilterStatus = DataModel.FilterStatus;
            DataModel.TempFilterTime = DataModel.FilterTime;
            DataModel.TempFilterVote = DataModel.FilterVote;
            InitFilterPopup();
            MasterViewModel.Instance.Title = Strings["Filter"];
            // An option pick arrives from DataModel as an option id, which OnChangeListItemSupport
            // forwards to OnConfirmPopupCommand.
            DataModel.ItemFilterSupportReceived += OnChangeListItemSupport;
        }

        public override void Prepare(SupportRequestFilter parameter)
        {
            // The stored filter is replaced on apply and nulled on reset before it becomes the
            // result.
            _supportRequestFilter = parameter;
        }

        void OnChangeListItemSupport(int idx)
        {
            OnConfirmPopupCommand(idx);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // On leaving the view, the master's left icon goes back to the hamburger menu.
            MasterViewModel.Instance.LeftIconType = MenuIcon.Hamburger;
        }

        protected override void UnRegisterEvent()
        {

        }

        public string FilterQuestion => Strings["FilterQuestion"].ToUpper();
        public string FilterContent => Strings["FilterContent"];
        public string FilterStatus => Strings["Status"];
        public string FilterTime => Strings["FilterTime"];
        public string FilterVote => Strings["FilterVote"];
        public string FilterPopupTitle => Strings["Filter"];
        public string FilterProduct => Strings["FilterProduct"].ToUpper();
        public string FilterReset => Strings["FilterReset"];
        public string FilterContentValue
        {
            get => _filterContentValue;
            set
            {
                _filterContentValue = value;
                RaisePropertyChanged(() => FilterContentValue);
            }
        }

        public ObservableCollection<FilterItemSupportViewModel> FilterItemViewModels
        {
            get => _filterItemViewModel;
            set
            {
                _filterItemViewModel = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }
        public List<FilterOptionSupportItemViewModel> FilterOptionItemViewModels
        {
            get => _filterOptionItemViewModel;
            set
            {
                _filterOptionItemViewModel = value;
                RaisePropertyChanged(() => FilterOptionItemViewModels);
            }
        }

        /// <summary>
        /// Each reads the FilterId of its own dimension's row, all three of which InitFilterPopup
        /// creates; for example, a Time row id of 2 gives SelectedTime 2, which OnApplyCommand
        /// casts to FilterTime.
        /// </summary>
        private int SelectedStatus => FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status).FilterId;
        private int SelectedTime => FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time).FilterId;
        private int SelectedVote => FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote).FilterId;

        private void InitFilterPopup()
        {
            // Assigning the backing field raises no change notification, and
            // FilterOptionItemViewModels has not been assigned yet, so each row receives null
            // here.
            _filterItemViewModel = new ObservableCollection<FilterItemSupportViewModel>()
            {
                new FilterItemSupportViewModel(OnFilterSelected,SupportFilter.Status,FilterOptionItemViewModels),
                new FilterItemSupportViewModel(OnFilterSelected,SupportFilter.Time,FilterOptionItemViewModels),
                new FilterItemSupportViewModel(OnFilterSelected,SupportFilter.Vote,FilterOptionItemViewModels)
            };

            // Saved rows are copied back by position, so CurrentFilterItemSupport must list them
            // in the order created here (status, time, vote), as OnApplyCommand stores them, with
            // no more than three entries.
            var index = 0;
            if (DataModel.CurrentFilterItemSupport != null)
            {
                foreach (var item in DataModel.CurrentFilterItemSupport)
                {
                    FilterItemViewModels[index].FilterValue = item.FilterValue;
                    FilterItemViewModels[index].FilterId = item.FilterId;
                    index++;
                }
            }
            
        }

        /// <summary>
        /// Records the active dimension and builds its options; each option carries the id that is
        /// later cast to the enum, plus the row's current id. Status ids run 0 to 3 and time ids 0
        /// to 4, while vote ids run opposite to display order: All is 0, five stars is 4 and none
        /// is 1.
        /// </summary>
        void OnFilterSelected(SupportFilter supportFilterType)
        {
            var allFilterValue = Strings["All"];
            // OnConfirmPopupCommand writes to the row for this dimension, so a row must be chosen
            // before an option is confirmed.
            _supportFilterType = supportFilterType;
            switch (supportFilterType)
            {
                case SupportFilter.Status:
                    FilterOptionItemViewModels = new List<FilterOptionSupportItemViewModel>()
                    {
                        new FilterOptionSupportItemViewModel(allFilterValue,0,SelectedStatus),
                        new FilterOptionSupportItemViewModel(Strings["New"],1,SelectedStatus),
                        new FilterOptionSupportItemViewModel(Strings["FilterReceived"],2,SelectedStatus),
                        new FilterOptionSupportItemViewModel(Strings["FilterAnswered"],3,SelectedStatus)
                    };
                    break;
                case SupportFilter.Time:
                    FilterOptionItemViewModels = new List<FilterOptionSupportItemViewModel>()
                    {
                        new FilterOptionSupportItemViewModel(allFilterValue,0,SelectedTime),
                        new FilterOptionSupportItemViewModel(Strings["Filter7Days"],1,SelectedTime),
                        new FilterOptionSupportItemViewModel(Strings["Filter30Days"],2,SelectedTime),
                        new FilterOptionSupportItemViewModel(Strings["Filter60Days"],3,SelectedTime),
                        new FilterOptionSupportItemViewModel(Strings["Filter90Days"],4,SelectedTime)
                    };
                    break;
                case SupportFilter.Vote:
                    FilterOptionItemViewModels = new List<FilterOptionSupportItemViewModel>()
                    {
                        new FilterOptionSupportItemViewModel(allFilterValue,0,SelectedVote),
                        new FilterOptionSupportItemViewModel(Strings["FilterVote5"],4,SelectedVote),
                        new FilterOptionSupportItemViewModel(Strings["FilterVote34"],3,SelectedVote),
                        new FilterOptionSupportItemViewModel(Strings["FilterVote12"],2,SelectedVote),
                        new FilterOptionSupportItemViewModel(Strings["FilterVoteNone"],1,SelectedVote)
                    };
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Finds the option by id in the current list and relabels the active row. The star suffix
        /// is added only on the Vote row and only when the name is neither All nor FilterVoteNone:
        /// vote id 3 gives the FilterVote34 text, a space and the Star text, while status id 3
        /// gives the name with a trailing space. If no option matches, the label is a single space.
        /// </summary>
        void OnConfirmPopupCommand(int idx)
        {
            var selectedItem = FilterOptionItemViewModels?.FirstOrDefault(op => op.Id == idx);
            var isMarkedFilter = FilterItemViewModels.FirstOrDefault(item => item.SupportFilterType == _supportFilterType && _supportFilterType == SupportFilter.Vote) != null && selectedItem != null && !selectedItem.Name.Equals(Strings["All"]) && !selectedItem.Name.Equals(Strings["FilterVoteNone"]);

            FilterItemViewModels.FirstOrDefault(item => item.SupportFilterType == _supportFilterType).FilterValue 
                = selectedItem?.Name + " " + (isMarkedFilter? Strings["Star"] :"");

            // The id is written only when some option reports IsSelected, and the value written is
            // the id of the option matched by idx.
            var selected = FilterOptionItemViewModels?.FirstOrDefault(op => op.IsSelected);
            if (selected != null)
            {
                FilterItemViewModels.FirstOrDefault(item => item.SupportFilterType == _supportFilterType).FilterId = selectedItem.Id;
            }
        }

        /// <summary>
        /// Each access creates a new command wrapper, and new hides base members of the same name.
        /// </summary>
        public new MvxCommand ApplyFilterCommand => new MvxLockedButtonCommand(OnApplyCommand);
        public new MvxCommand ResetFilterCommand => new MvxLockedButtonCommand(OnResetFilterCommand);
        public MvxCommand CancelFilterCommand => new MvxLockedButtonCommand(OnCancelFilterCommand);
        void OnCancelFilterCommand()
        {
            Close();
        }

        /// <summary>
        /// Builds the filter from the three rows' ids and turns empty content text into null; for
        /// example, status id 2 becomes (FilterStatus)2. The same ids and the row labels go into a
        /// QuestionMessage kept on DataModel. The rows are copied by id and label into
        /// CurrentFilterItemSupport so the next popup can restore them by position. The result is
        /// set before Close.
        /// </summary>
        async void OnApplyCommand()
        {
            _supportRequestFilter = new SupportRequestFilter()
            {
                Content = string.IsNullOrEmpty(FilterContentValue)? null : FilterContentValue,
                StatusFilter = (FilterStatus)SelectedStatus,
                TimeFilter = (FilterTime)SelectedTime,
                VoteFilter = (FilterVote)SelectedVote
            };
            
            _questionMessage = new QuestionMessage(this, _supportRequestFilter)
            {
                StatusValue = FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Status).FilterValue,
                TimeValue = FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Time).FilterValue,
                VoteValue = FilterItemViewModels.FirstOrDefault(f => f.SupportFilterType == SupportFilter.Vote).FilterValue
            };

            DataModel.QuestionMessage = _questionMessage;
            DataModel.FilterStatus = (FilterStatus)SelectedStatus;
            DataModel.FilterTime = (FilterTime)SelectedTime;
            DataModel.FilterVote = (FilterVote)SelectedVote;
            _curentFilterContentValue = FilterContentValue;
            if(FilterItemViewModels != null)
            {
                DataModel.CurrentFilterItemSupport = new ObservableCollection<FilterItemSupportViewModel>();
                foreach(var item in FilterItemViewModels)
                {
                    DataModel.CurrentFilterItemSupport.Add(new FilterItemSupportViewModel(item.FilterId,item.FilterValue));
                }
            }
            SetResult(_supportRequestFilter);

            Close();
        }

        /// <summary>
        /// Clears the rows, the DataModel filters and message, the saved row copy and the static
        /// content text, then sets a null result and closes.
        /// </summary>
        void OnResetFilterCommand()
        {
            ResetFilterData();
            _supportRequestFilter = null;
            DataModel.CurrentFilterItemSupport = null;
            _curentFilterContentValue = null;
            SetResult(_supportRequestFilter);
            Close();
        }

        /// <summary>
        /// Each row gets the All label and id 0 (the int default), which is the All option's id in
        /// every dimension.
        /// </summary>
        void ResetFilterData()
        {
            DataModel.QuestionMessage = null;
            FilterContentValue = null;
            foreach (var item in FilterItemViewModels)
            {
                item.FilterValue = Strings["All"];
                item.FilterId = default;
            }
            DataModel.FilterStatus = Enums.FilterStatus.All;
            DataModel.FilterTime = Enums.FilterTime.All;
            DataModel.FilterVote = Enums.FilterVote.All;
        }
    }
}
