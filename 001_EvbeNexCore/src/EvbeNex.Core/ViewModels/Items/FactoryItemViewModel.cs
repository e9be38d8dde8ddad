/*
 * Presents a factory as a list row where only one factory row can be selected at a time. A static
 * reference shared by every instance records the current selection. Selecting a row clears the
 * previously selected one, and a click only ever selects.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FactoryItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;
        /// <summary>
        /// Shared by all instances, so selection is exclusive across every factory row that exists,
        /// not just within one list.
        /// </summary>
        private static FactoryItemViewModel _selectedViewModel;
        public FactoryDto Factory;
        public string Name { get; private set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                this.RaisePropertyChanged(() => IsSelected);
                // Only a true value updates the shared reference. Setting false leaves the
                // reference pointing at this row, so a later selection elsewhere harmlessly sets
                // it false again.
                if (value)
                {
                    // Example: A is selected and B is clicked. B becomes true, A is set false (the
                    // false branch does not recurse), and the reference moves to B.
                    if (_selectedViewModel != null && _selectedViewModel != this)
                    {
                        _selectedViewModel.IsSelected = false;
                    }
                    _selectedViewModel = this;
                }
            }
        }
        public FactoryItemViewModel(FactoryDto factory, bool isChecked = false)
        {
            Factory = factory;
            Name = factory.Name;
            // Passing isChecked true makes a newly built row take over the selection from
            // whichever row held it before.
            IsSelected = isChecked;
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
