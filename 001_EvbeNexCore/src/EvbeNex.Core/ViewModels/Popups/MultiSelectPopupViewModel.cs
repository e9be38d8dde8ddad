/*
 * Multi-select popup that can include an "all" item, which stays mutually exclusive with the
 * normal items. Each item toggles itself on click and raises Changed. OnItemChanged then adjusts
 * the other items: selecting "all" clears the normal items, selecting every normal item switches
 * to "all", and clearing the last normal item re-selects "all". OK returns the selected items, and
 * both OK and Cancel detach the Changed handlers first.
 */
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Popups
{
    public abstract class MultiSelectPopupItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsAll { get; set; }

        public event System.EventHandler<bool> Changed;
        /// <summary>
        /// A selected "all" item ignores clicks. It is cleared only from OnItemChanged, when a
        /// normal item is selected while some others are not.
        /// </summary>
        protected override void OnItemClick()
        {
            if (IsAll && IsSelected) return;
            IsSelected = !IsSelected;
            Changed?.Invoke(this, IsSelected);
        }
    }

    public abstract class MultiSelectPopupViewModel<T> : PopupViewModel<IEnumerable<T>, IEnumerable<T>>
        where T : MultiSelectPopupItemViewModel
    {
        private List<T> _itemViewModels;
        public abstract string PopupTitle { get; }

        public List<T> ItemViewModels
        {
            get => _itemViewModels;
            set => SetProperty(ref _itemViewModels, value);
        }

        /// <summary>
        /// Every item except the one flagged IsAll.
        /// </summary>
        IEnumerable<T> NormalItems => ItemViewModels.Where(i => !i.IsAll);

        #region Overrided methods
        /// <summary>
        /// The items are copied into a list and subscribed to Changed. The handlers are removed in
        /// OnClose, not in UnRegisterEvent.
        /// </summary>
        public override void Prepare(IEnumerable<T> parameter)
        {
            ItemViewModels = parameter.ToList();
            foreach (var item in ItemViewModels)
                item.Changed += OnItemChanged;
        }

        public void OnItemChanged(object sender, bool isSelected)
        {
            T item = sender as T;

            if (isSelected)
            {
                if (item.IsAll)
                {
                    foreach (var i in NormalItems)
                        i.IsSelected = false;
                }
                else
                {
                    // SingleOrDefault throws InvalidOperationException if more than one item has
                    // IsAll set.
                    T allItem = ItemViewModels.SingleOrDefault(i => i.IsAll);
                    if (allItem != null)
                    {
                        // Example: with three normal items, selecting the third while the other
                        // two are selected sets "all", and the loop below then clears all three
                        // normal items.
                        allItem.IsSelected = NormalItems.All(i => i.IsSelected);

                        if (allItem.IsSelected)
                        {
                            foreach (var i in NormalItems)
                                i.IsSelected = false;
                        }
                    }
                }
            }
            else
            {
                T allItem = ItemViewModels.SingleOrDefault(i => i.IsAll);
                if (allItem != null)
                {
                    // When no normal item is left selected, "all" is selected again, so the
                    // selection is not left empty whenever an "all" item exists.
                    if (NormalItems.All(i => !i.IsSelected))
                    {
                        allItem.IsSelected = true;
                    }
                }
            }
        }

        protected override void OnCancelClickHandler()
        {
            OnClose();
            base.OnCancelClickHandler();
        }

        protected override void OnOkClickHandler()
        {
            OnClose();
            // Where is lazy, so the selection is evaluated when the caller enumerates the result.
            SetResult(ItemViewModels.Where(t => t.IsSelected));
            base.OnOkClickHandler();
        }

        #endregion

        protected override void UnRegisterEvent()
        {
        }

        #region Private Methods
        /// <summary>
        /// Uses the backing field directly and detaches the handler from each item that Prepare
        /// subscribed.
        /// </summary>
        private void OnClose()
        {
            foreach (var item in _itemViewModels)
                item.Changed -= OnItemChanged;
        }
        #endregion
    }
}
