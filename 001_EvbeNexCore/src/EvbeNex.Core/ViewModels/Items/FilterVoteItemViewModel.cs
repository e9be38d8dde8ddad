/*
 * A vote filter option row. A static reference shared by all instances keeps a single vote
 * selected. The initial selection comes from DataModel.TempFilterVote, and a tap only selects.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterVoteItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;
        private static FilterVoteItemViewModel _selectedViewModel;
        public FilterVote Vote;
        public string Name { get; private set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
                // Only a true value updates the shared reference. Setting false leaves the
                // reference unchanged.
                if (value)
                {
                    if (_selectedViewModel != null && _selectedViewModel != this)
                    {
                        _selectedViewModel.IsSelected = false;
                    }
                    _selectedViewModel = this;
                }
            }
        }
        public FilterVoteItemViewModel(FilterVote vote)
        {
            Vote = vote;
            // The label is the localized string keyed by the vote enum's member name.
            Name = Strings[vote.ToString()];
            IsSelected = vote == DataModel.TempFilterVote;
        }

        protected override void OnItemClick()
        {
            if (!IsSelected)
            {
                IsSelected = true;
            }
        }
    }
}
