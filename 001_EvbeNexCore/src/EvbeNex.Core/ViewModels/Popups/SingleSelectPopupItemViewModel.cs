using System;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Item of a SingleSelectPopupViewModel: a click selects it and raises Selected
    /// </summary>
    public abstract class SingleSelectPopupItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;

        public event EventHandler Selected;

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Whether this is the "All" choice
        /// </summary>
        public bool IsAll { get; set; }

        /// <summary>
        /// Nothing here clears IsSelected on the other items. Selected is raised only after this
        /// item is already marked selected.
        /// </summary>
        protected override void OnItemClick()
        {
            IsSelected = true;
            Selected?.Invoke(this, EventArgs.Empty);
        }
    }
}
