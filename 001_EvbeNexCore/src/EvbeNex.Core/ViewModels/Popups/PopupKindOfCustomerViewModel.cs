/*
 * Offers a three-way choice (All, No, Yes) over CustomerInfoType and returns the chosen
 * KeyValueCommonResponse. Prepare keeps the incoming response and rebuilds the list, preselecting
 * the entry that matches its Key. On OK, the first selected item's response is handed back through
 * SetResult before the base OK handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupKindOfCustomerViewModel : PopupViewModel<KeyValueCommonResponse, KeyValueCommonResponse>
    {
        private KeyValueCommonResponse _customerResponse;
        private bool _isContaintAll;
        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        public string PopupTitle => Strings["ChooseCustomerKind"].ToUpper();

        public List<KeyValueCommonItemViewModel> DropdownItemViewModels
        {
            get => _dropdownItemViewModel;
            set => SetProperty(ref _dropdownItemViewModel, value);
        }

        public override void Prepare(KeyValueCommonResponse parameter)
        {
            _customerResponse = parameter;

            // A null parameter gives false here and a null key below, and a null key preselects
            // All.
            _isContaintAll = parameter != null && parameter.IsContaintAll;

            CreateData(parameter?.Key);
        }

        protected override void OnOkClickHandler()
        {
            // If nothing is selected or the list is null, the result passed to SetResult is null.
            var selectedItem = DropdownItemViewModels?.FirstOrDefault(x => x.IsSelected);
            _customerResponse = selectedItem?.KeyValueCommonResponse;

            SetResult(_customerResponse);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Each entry gets a new KeyValueCommonResponse whose Key is the enum name. All is selected
        /// when the key is null, empty or "All"; No and Yes are selected only on an exact,
        /// case-sensitive match. Example: the key "UpdatedInfo" selects only Yes, while an
        /// unrecognized key selects none of the three.
        /// </summary>
        private void CreateData(string selectedStatuskey)
        {
            DropdownItemViewModels = new List<KeyValueCommonItemViewModel>();

            DropdownItemViewModels.Add(new KeyValueCommonItemViewModel(new KeyValueCommonResponse()
            {
                Key = CustomerInfoType.All.ToString(),
                Value = Strings["All"]
            }, string.IsNullOrEmpty(selectedStatuskey) ||
               CustomerInfoType.All.ToString().Equals(selectedStatuskey)));

            DropdownItemViewModels.Add(new KeyValueCommonItemViewModel(new KeyValueCommonResponse()
            {
                Key = CustomerInfoType.NotUpdatedInfo.ToString(),
                Value = Strings["No"]
            }, !string.IsNullOrEmpty(selectedStatuskey) && CustomerInfoType.NotUpdatedInfo.ToString().Equals(selectedStatuskey)));

            DropdownItemViewModels.Add(new KeyValueCommonItemViewModel(new KeyValueCommonResponse()
            {
                Key = CustomerInfoType.UpdatedInfo.ToString(),
                Value = Strings["Yes"]
            }, !string.IsNullOrEmpty(selectedStatuskey) && CustomerInfoType.UpdatedInfo.ToString().Equals(selectedStatuskey)));
        }
    }
}
