/*
 * Loads the visit reasons from the visit report service, shows them as a single-choice popup list
 * and, on OK, returns the chosen reason as a key/value pair. Prepare keeps the incoming parameter
 * and its IsContaintAll flag, then starts the asynchronous load. Prepare can return before the
 * list exists, because the load is an async void method that continues after its await. The key in
 * the parameter decides which row starts out selected.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.Services.Inteface;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupReasonOfVisitViewModel : PopupViewModel<KeyValueCommonResponse,KeyValueCommonResponse>
    {
        public string PopupTitle => Strings["ChooseReasonOfVisit"].ToUpper();
  
        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        public List<KeyValueCommonItemViewModel> DropdownItemViewModels
        {
            get => _dropdownItemViewModel;
            set => SetProperty(ref _dropdownItemViewModel, value);
        }
        
        private readonly IVisitReportService _iVisitReportService;
        private bool _isContaintAll;
        private KeyValueCommonResponse _visitReasonResponse;
        
        public PopupReasonOfVisitViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
        }
        
        public override void Prepare(KeyValueCommonResponse parameter)
        {
            _visitReasonResponse = parameter;
            // A null parameter counts as false, so every reason, including the No 0 entry, stays
            // in the list.
            _isContaintAll = parameter != null && parameter.IsContaintAll;
            CreateCustomerData(parameter?.Key);
        }

        protected override void OnOkClickHandler()
        {
            // The first selected row wins. If none is selected, the result is null and the stored
            // parameter is overwritten with null.
            _visitReasonResponse = DropdownItemViewModels.FirstOrDefault(x => x.IsSelected)
                ?.KeyValueCommonResponse;
            SetResult(_visitReasonResponse);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }

        private async void CreateCustomerData(string selectedStatuskey)
        {
            ChildMasterViewModel.ShowIndicator();
            var data = await _iVisitReportService.GetVisitReason();
            //remove contain all
            if (_isContaintAll)
            {
                // Find returns only the first entry with No 0, so at most one entry is removed.
                data.Remove(data.Find(x => x.No == 0));
            }
            
            ChildMasterViewModel.HideIndicator();
            // Each reason becomes a row keyed by its id as a string. With no key passed in, the No
            // 0 row is preselected. Otherwise the row whose id matches is preselected, for example
            // key "3" selects the reason with VisitReasonId 3. If the No 0 entry was removed and
            // no key was given, no row starts selected.
            DropdownItemViewModels = data
                .Select(k => new KeyValueCommonItemViewModel
                    (new KeyValueCommonResponse
                    {
                        Key = k.VisitReasonId.ToString(), Value = k.VisitReasonText
                    }, string.IsNullOrEmpty(selectedStatuskey) ? (k.No == 0 ): k.VisitReasonId.ToString().Equals(selectedStatuskey))).ToList();
        }
    }
}
