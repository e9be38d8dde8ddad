/*
 * A dropdown row wrapping a key-value response, labelled with the response's value text. It keeps
 * a single selection across all instances of this type through a static reference.
 */
using EvbeNex.Core.DataModels.Responses;

namespace EvbeNex.Core.ViewModels.Items
{
    public class KeyValueCommonItemViewModel : DropdownItemViewModel
    {
        public KeyValueCommonResponse KeyValueCommonResponse { get; }
        private static KeyValueCommonItemViewModel _selectedViewModel;

        public KeyValueCommonItemViewModel(KeyValueCommonResponse response, bool isChecked = false) : base(isChecked)
        {
            KeyValueCommonResponse = response;
            Name = KeyValueCommonResponse.Value;
        }

        /// <summary>
        /// Does nothing when IsSelected is false. When it is true, it clears the previously
        /// selected instance, if that is a different row, and records this row as the selection.
        /// </summary>
        protected override void CheckSelectedItem()
        {
            if (IsSelected)
            {
                if (_selectedViewModel != null && _selectedViewModel != this)
                {
                    _selectedViewModel.IsSelected = false;
                }
                _selectedViewModel = this;
            }
        }
    }
}
