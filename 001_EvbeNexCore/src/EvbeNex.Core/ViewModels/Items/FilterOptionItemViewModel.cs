/*
 * An option row in a Guid-keyed filter list. A static SelectedItem shared by every instance keeps
 * at most one option marked selected. The constructor preselects the row whose id equals the
 * current filter id, and a tap moves the selection to the tapped row.
 */
using System;
namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterOptionItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Static, so there is one selection across all instances of this type, including rows left
        /// from lists built earlier.
        /// </summary>
        private static FilterOptionItemViewModel _selectedItem;
        public static FilterOptionItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }

                _selectedItem = value;
                // The new value is dereferenced, so this setter expects a non-null item.
                _selectedItem.IsSelected = true;
            }
        }
        private bool _isSelected;
        public FilterOptionItemViewModel(string name, Guid id, Guid? filterId)
        {
            // A null filterId never matches, so no row is preselected when there is no current
            // filter.
            if (filterId != null && filterId == id)
            {
                if (SelectedItem != null)
                {
                    SelectedItem.IsSelected = false;
                }

                IsSelected = true;
                SelectedItem = this;
            }

            Name = name;
            Id = id;
        }

        protected override void OnItemClick()
        {
            // Clearing here and then setting again through SelectedItem repeats the work of the
            // setter. The result is the same: only the tapped row stays true.
            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = false;
            }

            SelectedItem = this;
            IsSelected = true;
        }

        public string Name { get; private set; }

        public Guid Id { get; private set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }
    }
}
