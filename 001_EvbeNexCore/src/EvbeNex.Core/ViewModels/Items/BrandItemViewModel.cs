/*
 * Wraps a Brand as a single-choice row: like the address rows, a static reference shared by every
 * brand row means selecting one clears the one selected before.
 */
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class BrandItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;
        /// <summary>
        /// Shared across all brand rows, so only one brand row is selected app-wide at any moment.
        /// </summary>
        private  static BrandItemViewModel _selectedViewModel;

        public Brand Brand;
        public string Name { get; private set; }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;

                RaisePropertyChanged(() => IsSelected);

                if (!value) 
                    return;

                if (_selectedViewModel != null && _selectedViewModel != this)
                    _selectedViewModel.IsSelected = false;

                _selectedViewModel = this;
            }
        }

        public BrandItemViewModel(Brand brand, bool isChecked = false)
        {
            Brand = brand;
            Name = brand.Name;
            IsSelected = isChecked;
        }

        protected override void OnItemClick()
        {
            // The click only selects; tapping a row that is already selected does not toggle it
            // off.
            if (!IsSelected)
                IsSelected = true;
        }
    }
}
