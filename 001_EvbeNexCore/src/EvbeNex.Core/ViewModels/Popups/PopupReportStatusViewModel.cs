/*
 * Builds a fixed list of report status choices and returns the chosen one on OK. Each key is a
 * VisitReportStatus name produced by ToString, and each label comes from the localized Strings
 * table. The rows run in this order: All, then either NotCreated and Sent or just Sent, then
 * Approved, then Rejected. The parameter's JumFromReceivedReport flag picks between the two middle
 * forms. The parameter's key sets the initial selection.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupReportStatusViewModel : PopupViewModel<KeyValueCommonResponse, KeyValueCommonResponse>
    {
        public string PopupTitle => Strings["ChooseReportStatus"].ToUpper();
        
        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        private KeyValueCommonResponse _reportStatusResponse;

        public List<KeyValueCommonItemViewModel> DropdownItemViewModels
        {
            get => _dropdownItemViewModel;
            set => SetProperty(ref _dropdownItemViewModel, value);
        }

        public override void Prepare(KeyValueCommonResponse parameter)
        {
            // CreateData reads this field, so it must be assigned before the call below.
            _reportStatusResponse = parameter;
            CreateData(parameter?.Key);
        }

        protected override void OnOkClickHandler()
        {
            // Returns null when the list is unset or no row is selected.
            _reportStatusResponse = DropdownItemViewModels?.FirstOrDefault(x => x.IsSelected)?.KeyValueCommonResponse;
            SetResult(_reportStatusResponse);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }

        private void CreateData(string selectedStatuskey)
        {
            DropdownItemViewModels = new List<KeyValueCommonItemViewModel>();
            // All is the only row that is also selected when the key is null or empty. For
            // example, opening with no key leaves All checked and every other row unchecked.
            DropdownItemViewModels.Add(new KeyValueCommonItemViewModel
                (new KeyValueCommonResponse {Key = VisitReportStatus.All.ToString(), Value = Strings[VisitReportStatus.All.ToString()]}, 
                    string.IsNullOrEmpty(selectedStatuskey) || VisitReportStatus.All.ToString().Equals(selectedStatuskey)));
            // Coming from received reports drops the NotCreated row and relabels the Sent row.
            if (!_reportStatusResponse.JumFromReceivedReport)
            {
                DropdownItemViewModels.Add(new KeyValueCommonItemViewModel
                    (new KeyValueCommonResponse {Key = VisitReportStatus.NotCreated.ToString(), Value = Strings["NotUpdatedYet"]}, 
                        !string.IsNullOrEmpty(selectedStatuskey) && VisitReportStatus.NotCreated.ToString().Equals(selectedStatuskey)));   
                DropdownItemViewModels.Add(new KeyValueCommonItemViewModel
                    (new KeyValueCommonResponse {Key = VisitReportStatus.Sent.ToString(), Value = Strings["VisitReportSent"]}, 
                        !string.IsNullOrEmpty(selectedStatuskey) && VisitReportStatus.Sent.ToString().Equals(selectedStatuskey)));    
            }
            else
            {
                // The key is still "Sent" here, so callers get the same key whichever label is
                // shown.
                DropdownItemViewModels.Add(new KeyValueCommonItemViewModel
                    (new KeyValueCommonResponse {Key = VisitReportStatus.Sent.ToString(), Value = Strings["New"]}, 
                        !string.IsNullOrEmpty(selectedStatuskey) && VisitReportStatus.Sent.ToString().Equals(selectedStatuskey)));     
            }
            
            DropdownItemViewModels.Add(new KeyValueCommonItemViewModel
                (new KeyValueCommonResponse {Key = VisitReportStatus.Approved.ToString(), Value = Strings["VisitReportApproved"]}, 
                    !string.IsNullOrEmpty(selectedStatuskey) && VisitReportStatus.Approved.ToString().Equals(selectedStatuskey)));
            
            DropdownItemViewModels.Add(new KeyValueCommonItemViewModel
                (new KeyValueCommonResponse {Key = VisitReportStatus.Rejected.ToString() , Value = Strings["VisitReportRejected"]}, 
                    !string.IsNullOrEmpty(selectedStatuskey) && VisitReportStatus.Rejected.ToString().Equals(selectedStatuskey)));
        }
    }
}
