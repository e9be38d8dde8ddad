/*
 * Popup to pick a visit type. Prepare reads the current key and the IsContaintAll flag, then
 * CreateData loads the types without awaiting. CreateData builds one item per type and preselects
 * the matching one, and OK returns the selected item's key/value pair.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupTypeOfVisitViewModel : PopupViewModel<KeyValueCommonResponse, KeyValueCommonResponse>
    {
        public string PopupTitle => Strings["ChooseTypeOfVisit"].ToUpper();

        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        public List<KeyValueCommonItemViewModel> DropdownItemViewModels
        {
            get => _dropdownItemViewModel;
            set => SetProperty(ref _dropdownItemViewModel, value);
        }

        private readonly IVisitReportService _iVisitReportService;
        private bool _isContaintAll;

        public PopupTypeOfVisitViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
        }

        public override void Prepare(KeyValueCommonResponse parameter)
        {
            // A null parameter means entries numbered 0 are kept and nothing is matched by key.
            _isContaintAll = parameter != null && parameter.IsContaintAll;
            CreateData(parameter?.Key);
        }

        protected override void OnOkClickHandler()
        {
            // The result is a new response holding only Key and Value; CustomerCode and the flags
            // of the parameter are not carried back.
            SetResult(DropdownItemViewModels?.FirstOrDefault(x => x.IsSelected)?.KeyValueCommonResponse);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }

        private async void CreateData(string selectedKey)
        {
            ChildMasterViewModel.ShowIndicator();
            // A null answer from the service gives an empty list.
            var data = await _iVisitReportService.GetVisitType() ?? new List<Shared.Models.VisitType>();
            //remove the "All" item
            if (_isContaintAll)
            {
                // A true IsContaintAll removes entries with No 0 rather than adding one.
                data.RemoveAll(x => x.No == 0);
            }

            ChildMasterViewModel.HideIndicator();
            // With no selected key, the entry with No 0 is preselected, and none is when it was
            // removed. Otherwise, a VisitTypeId whose text equals the key exactly is preselected,
            // e.g. key "3" selects type 3.
            DropdownItemViewModels = data
                .Select(k => new KeyValueCommonItemViewModel(
                    new KeyValueCommonResponse
                    {
                        Key = k.VisitTypeId.ToString(), Value = k.VisitTypeText
                    }, string.IsNullOrEmpty(selectedKey) ? k.No == 0 : k.VisitTypeId.ToString().Equals(selectedKey))).ToList();
        }
    }
}
