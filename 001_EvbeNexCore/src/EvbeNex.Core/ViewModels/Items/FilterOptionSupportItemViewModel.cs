/*
 * An option row in an int-keyed support filter list, with the same single-selection scheme as the
 * Guid-keyed variant. A static SelectedItem shared by all instances holds the one selected row.
 * The constructor preselects the row whose id equals selectedId, and a tap moves the selection to
 * the tapped row.
 */
namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterOptionSupportItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Static and shared by every instance of this type, so building a new list can take the
        /// selection away from a row of an older list.
        /// </summary>
        private static FilterOptionSupportItemViewModel _selectedItem;

        public static FilterOptionSupportItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }

                _selectedItem = value;
                // Dereferences the assigned value, so a null item must not be assigned.
                _selectedItem.IsSelected = true;
            }
        }

        private bool _isSelected;

        public FilterOptionSupportItemViewModel(string name, int id, int selectedId)
        {
            // Plain int comparison. For example, selectedId 0 preselects a row whose id is 0,
            // because 0 is a valid match.
            if (selectedId == id)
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
            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = false;
            }

            SelectedItem = this;
            IsSelected = true;
        }

        public string Name { get; private set; }

        public int Id { get; private set; }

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
