/*
 * Runs a popup that offers every SalesVolumesDisplayType value as a selectable item and returns
 * one chosen value. Prepare must run first: it stores the incoming value and builds the item list,
 * subscribing to each item's Clicked event. When one item is clicked, the handler clears the other
 * item that was selected. OK returns the selected item's value, Cancel returns the value given to
 * Prepare, and UnRegisterEvent detaches the handlers that InitData attached.
 */
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.Models.Localization;
using EvbeNex.Shared.Enums.SalesVolumes;
using EvbeNex.Core.ViewModels.Items.SalesVolumes;

using System;
using System.Linq;
using System.Collections.Generic;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    public class PopupDisplayTypeViewModel : PopupViewModel<SalesVolumesDisplayType, SalesVolumesDisplayType>
    {
        #region Variables
        private SalesVolumesDisplayType _currentSalesVolumeDisplayType;
        private SalesVolumesDisplayType _originalsalesVolumeDisplayType;
        #endregion

        #region Properties
        public string PopupTitle => Strings[LocalizedTextKey.SelectDisplayType].ToUpper();

        private List<DisplayTypeItemViewModel> _displayTypeItemViewModels;
        public List<DisplayTypeItemViewModel> DisplayTypeItemViewModels
        {
            get => _displayTypeItemViewModels;
            set => SetProperty(ref _displayTypeItemViewModels, value);
        }
        #endregion

        #region Init
        public override void Prepare(SalesVolumesDisplayType salesVolumeDisplayType)
        {
            // Both fields start from the same input, so Cancel can return the prepared value even
            // after a different item was chosen.
            _originalsalesVolumeDisplayType = _currentSalesVolumeDisplayType = salesVolumeDisplayType;

            InitData(_currentSalesVolumeDisplayType);
        }
        #endregion

        #region Event Handler
        protected override void OnOkClickHandler()
        {
            var displayTypeItem = DisplayTypeItemViewModels.FirstOrDefault(x => x.IsSelected);
            _currentSalesVolumeDisplayType = displayTypeItem.Value;

            SetResult(_currentSalesVolumeDisplayType);
            base.OnOkClickHandler();
        }

        protected override void OnCancelClickHandler()
        {
            // Cancel calls Close directly instead of the base handler, and its result is the value
            // from Prepare, not the current selection.
            SetResult(_originalsalesVolumeDisplayType);
            Close();
        }

        protected override void UnRegisterEvent()
        {
            // Removes the Clicked subscription added in InitData for each item in the list.
            foreach (var item in DisplayTypeItemViewModels)
            {
                item.Clicked -= OnDisplayTypeItemClicked;
            }
        }
        #endregion

        #region Methods
        private void InitData(SalesVolumesDisplayType salesVolumeDisplayType)
        {
            DisplayTypeItemViewModels = new List<DisplayTypeItemViewModel>();
            foreach (var item in Enum.GetValues(typeof(SalesVolumesDisplayType)))
            {
                // Labels are looked up in Strings by the enum member's name, and only the member
                // equal to the prepared value starts selected.
                var displayTypeItemViewModel = new DisplayTypeItemViewModel(Strings[item.ToString()], (SalesVolumesDisplayType)item, item.Equals(salesVolumeDisplayType));
                displayTypeItemViewModel.Clicked += OnDisplayTypeItemClicked;
                DisplayTypeItemViewModels.Add(displayTypeItemViewModel);
            }
        }

        private void OnDisplayTypeItemClicked(object sender, bool e)
        {
            var newSelectedItem = (DisplayTypeItemViewModel)sender;
            if (newSelectedItem == null)
            {
                return;
            }

            // Matching on Value skips the clicked item itself: with A selected, clicking B finds A
            // and clears it while B stays selected.
            var oldSelectedItem = DisplayTypeItemViewModels.FirstOrDefault(i => i.IsSelected && i.Value != newSelectedItem.Value);
            if (oldSelectedItem == null)
            {
                return;
            }

            oldSelectedItem.IsSelected = false;
        }
        #endregion
    }
}
