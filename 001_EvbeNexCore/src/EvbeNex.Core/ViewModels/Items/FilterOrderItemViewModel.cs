/*
 * A filter row for orders that passes every tap straight to the owner's parameterless callback.
 * The callback must therefore be non-null.
 */
using System;
using EvbeNex.Core.ViewModels.Popups;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterOrderItemViewModel : FilterItemViewModel
    {
        private Action _filterSelected;

        public FilterOrderItemViewModel(Action filterSelected)
        {
            _filterSelected = filterSelected;
        }

        protected override void OnItemClick()
        {
            _filterSelected.Invoke();
        }
    }
}
