/*
 * Abstract dropdown row with a name and a selected flag; every change to IsSelected, including the
 * one in the constructor, calls the subclass's CheckSelectedItem.
 */
namespace EvbeNex.Core.ViewModels.Items
{
    public abstract class DropdownItemViewModel : BaseItemViewModel
    {
        private string _name;
        private bool _isSelected;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
                // Runs on every set, true or false, and even while the base constructor runs,
                // before any subclass fields are initialized.
                CheckSelectedItem();
            }
        }

        protected DropdownItemViewModel(bool isChecked = false)
        {
            IsSelected = isChecked;
        }

        #region Overriden Methods
        protected override void OnItemClick()
        {
            // A click only ever sets true; clearing the selection is left to CheckSelectedItem or
            // the owner.
            IsSelected = true;
        }
        #endregion
        #region Action Methods
        protected abstract void CheckSelectedItem();
        #endregion
    }
}
