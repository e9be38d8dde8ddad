/*
 * Prepare takes the items, stores the one already marked selected as both the original and the
 * current choice, and subscribes to each item's Selected event. When another item raises Selected,
 * the current item is unmarked and the sender becomes current. OK returns the current item as the
 * result, and UnRegisterEvent detaches the handlers that Prepare attached.
 */
using EvbeNex.Core.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using EvbeNex.Core.DataModels;
using MvvmCross.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup has ability to select one item of a list
    /// </summary>
    /// <typeparam name="T">Type of selecting item</typeparam>
    public abstract class SingleSelectPopupViewModel<T> : PopupViewModel<IEnumerable<T>, T> where T : SingleSelectPopupItemViewModel
    {
        T _originalSelected;
        T _currentSelected;

        public abstract string PopupTitle { get; }

        private List<T> _itemViewModels;

        public List<T> ItemViewModels
        {
            get => _itemViewModels;
            set => SetProperty(ref _itemViewModels, value);
        }

        public override void Prepare(IEnumerable<T> parameter)
        {
            // First with a predicate throws InvalidOperationException when no item has IsSelected
            // set, so the caller must mark at least one item; if several are marked, the first
            // becomes current.
            _originalSelected = _currentSelected = parameter.First(i => i.IsSelected);
            ItemViewModels = parameter.ToList();

            foreach (var item in ItemViewModels)
            {
                item.Selected += OnItemSelected;
            }
        }

        public void OnItemSelected(object sender, EventArgs args)
        {
            var newSelected = sender as T;
            // Raising Selected on the item that is already current changes nothing; the cast
            // relies on the handler being attached only to this list's items.
            if (newSelected != _currentSelected)
            {
                _currentSelected.IsSelected = false;
                _currentSelected = newSelected;
            }
        }

        /// <summary>
        /// The result is set before the base handler runs.
        /// </summary>
        protected override void OnOkClickHandler()
        {
            SetResult(_currentSelected);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
            foreach (var item in _itemViewModels)
            {
                item.Selected -= OnItemSelected;
            }
        }
    }
}
