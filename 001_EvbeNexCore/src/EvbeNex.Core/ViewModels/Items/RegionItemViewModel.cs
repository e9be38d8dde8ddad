/*
 * Wraps a location as a selectable region row and keeps at most one row selected through a static
 * reference shared by all instances.
 */
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Region item view model
    /// </summary>
    public class RegionItemViewModel : BaseItemViewModel
    {
        private readonly Location _province;

        /// <summary>
        /// This field is shared across every instance, so selecting a row in one list clears the
        /// selection in any other.
        /// </summary>
        public static RegionItemViewModel SelectedItem;
        public string Label => _province.Name;
        public Location SelectedProvince => _province;

        private bool _isSelected;
        public bool IsSelected {
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
            get => _isSelected;
        }
        
        public RegionItemViewModel(Location province)
        {
            this._province = province;
        }
        
        /// <summary>
        /// The previous item is cleared before this one is marked, which keeps a single selection.
        /// Clicking the selected row again clears it and sets it back to true.
        /// </summary>
        protected override void OnItemClick()
        {
            //Unselect other item
            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = false;
            }
            
            SelectedItem = this;
            IsSelected = true;
        }
    }
}
