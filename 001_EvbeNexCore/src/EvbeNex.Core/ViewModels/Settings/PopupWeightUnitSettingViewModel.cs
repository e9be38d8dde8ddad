/*
 * Shows a popup for choosing one WeightUnit among all values of the enum. On OK it returns the
 * chosen unit, and on Cancel the unit it was opened with. Prepare builds one single-choice item
 * per enum value and subscribes to each item's Clicked event. The click handler clears the
 * previously selected item, and UnRegisterEvent removes the subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Constants;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Settings
{
    public class PopupWeightUnitSettingViewModel : PopupViewModel<WeightUnit, WeightUnit>
    {
        private WeightUnit _currentWeightUnit;
        private WeightUnit _originalWeightUnit;
        private List<SingleChoiceItemViewModel<WeightUnit>> _weightUnitItemViewModels;

        public string PopupTitle => Strings[LocalizeKey.SelectDisplayType].ToUpper();
        public List<SingleChoiceItemViewModel<WeightUnit>> WeightUnitItemViewModels
        {
            get => _weightUnitItemViewModels;
            set => SetProperty(ref _weightUnitItemViewModels, value);
        }

        public override void Prepare(WeightUnit weightUnit)
        {
            // Both fields start at the incoming unit, and _originalWeightUnit is kept unchanged so
            // Cancel can return it.
            _originalWeightUnit = _currentWeightUnit = weightUnit;
            InitData(_currentWeightUnit);
        }

        protected override void OnOkClickHandler()
        {
            var weightUnitItemVM = WeightUnitItemViewModels.FirstOrDefault(x => x.IsSelected);
            _currentWeightUnit = weightUnitItemVM.Value;
            SetResult(_currentWeightUnit);
            base.OnOkClickHandler();
        }

        protected override void OnCancelClickHandler()
        {
            SetResult(_originalWeightUnit);
            // Closes directly instead of calling the base handler.
            Close();
        }

        protected override void UnRegisterEvent()
        {
            foreach (var itemVM in WeightUnitItemViewModels)
            {
                itemVM.Clicked -= OnWeightUnitItemClicked;
            }
        }

        private void InitData(WeightUnit weightUnit)
        {
            WeightUnitItemViewModels = new List<SingleChoiceItemViewModel<WeightUnit>>();
            var items = System.Enum.GetValues(typeof(WeightUnit));
            foreach (var item in items)
            {
                // The label is looked up in Strings by the enum member's name, and the item starts
                // selected only when it equals the unit passed to Prepare.
                var singleChoiceItemVM = new SingleChoiceItemViewModel<WeightUnit>(Strings[item.ToString()], (WeightUnit)item, item.Equals(weightUnit));
                singleChoiceItemVM.Clicked += OnWeightUnitItemClicked;

                WeightUnitItemViewModels.Add(singleChoiceItemVM);
            }
        }

        private void OnWeightUnitItemClicked(object sender, bool e)
        {
            var newSelectedItem = (SingleChoiceItemViewModel<WeightUnit>)sender;
            if (newSelectedItem == null)
            {
                return;
            }

            // Looks for another item that is still selected, such as the previous choice, and
            // clears the first one it finds. Clicking the item that is already the only selection
            // finds nothing and returns.
            var selectedItem = WeightUnitItemViewModels.FirstOrDefault(i => i.IsSelected && i.Value != newSelectedItem.Value);
            if (selectedItem == null)
            {
                return;
            }

            selectedItem.IsSelected = false;
        }
    }
}
