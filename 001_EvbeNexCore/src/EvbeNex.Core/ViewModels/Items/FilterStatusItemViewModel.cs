/*
 * A filter-status option row. A static reference shared by all instances keeps only one status
 * selected at a time. The initial selection comes from DataModel.TempFilterStatus, and a tap only
 * ever selects.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterStatusItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;
        private static FilterStatusItemViewModel _selectedViewModel;
        public FilterStatus Status;
        public string Name { get; private set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
                // Only a true value moves the shared reference. Clearing the previous row passes
                // false, so the setter does not loop.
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
        public FilterStatusItemViewModel(FilterStatus status)
        {
            Status = status;
            // The display name is the localized string keyed by the enum member's name.
            Name = Strings[status.ToString()];
            // Preselects the status held in the temporary filter state. Building a matching row
            // deselects whichever status row was selected before.
            IsSelected = status == DataModel.TempFilterStatus;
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
