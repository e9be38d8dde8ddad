/*
 * An option row in a tutorial filter list, keyed by a string identity. It uses the same static
 * single-selection scheme as the other option rows. The constructor preselects the row whose
 * identity equals the selected identity, and a tap moves the selection to the tapped row.
 */
namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterOptionTutorialItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// One shared selection across all instances of this type.
        /// </summary>
        private static FilterOptionTutorialItemViewModel _selectedItem;
        public static FilterOptionTutorialItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem != null)
                {
                    _selectedItem.IsSelected = false;
                }

                _selectedItem = value;
                // The assigned item is dereferenced, so it must be non-null.
                _selectedItem.IsSelected = true;
            }
        }

        public string Name { get; private set; }

        public string Identity { get; private set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public FilterOptionTutorialItemViewModel(string name, string identity, string selectedIdentity)
        {
            // String equality, so two null identities also count as a match and preselect the row.
            if (selectedIdentity == identity)
            {
                if (SelectedItem != null)
                {
                    SelectedItem.IsSelected = false;
                }
                IsSelected = true;
                SelectedItem = this;
            }
            Name = name;
            Identity = identity;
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
    }
}
