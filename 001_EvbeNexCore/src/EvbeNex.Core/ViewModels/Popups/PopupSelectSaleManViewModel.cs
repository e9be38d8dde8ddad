/*
 * Shows the manager's salesmen as key-value items, with an "All" entry first, and returns the
 * chosen entry. Prepare passes the key of the current choice to CreateData. CreateData loads the
 * salesmen and marks the item whose key matches. A null or empty key selects "All".
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to choose one of the manager's salesmen ("All" first)
    /// </summary>
    public class PopupSelectSaleManViewModel : PopupViewModel<KeyValueCommonResponse, KeyValueCommonResponse>
    {
        public string PopupTitle => Strings["ChooseSaleMan"].ToUpper();

        private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;
        public List<KeyValueCommonItemViewModel> DropdownItemViewModels
        {
            get => _dropdownItemViewModel;
            set => SetProperty(ref _dropdownItemViewModel, value);
        }

        private readonly IVisitReportService _iVisitReportService;

        public PopupSelectSaleManViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
        }

        public override void Prepare(KeyValueCommonResponse parameter)
        {
            CreateData(parameter?.Key);
        }

        protected override void OnOkClickHandler()
        {
            // For All the result is the entry whose Key is null, not null itself. Null comes back
            // only when nothing is selected.
            SetResult(DropdownItemViewModels?.FirstOrDefault(x => x.IsSelected)?.KeyValueCommonResponse);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Called without await from Prepare, so DropdownItemViewModels is only set once the
        /// salesmen have loaded.
        /// </summary>
        private async void CreateData(string selectedKey)
        {
            ChildMasterViewModel.ShowIndicator();
            var saleMans = await _iVisitReportService.GetMySaleMans();
            ChildMasterViewModel.HideIndicator();

            // The All entry is added even when the load returns null.
            var items = new List<KeyValueCommonItemViewModel>
            {
                new KeyValueCommonItemViewModel(new KeyValueCommonResponse { Key = null, Value = Strings["All"] }, string.IsNullOrEmpty(selectedKey))
            };

            if (saleMans != null)
            {
                // A salesman is preselected only when SaleManId.ToString() equals selectedKey
                // exactly. string.Equals compares ordinally and case-sensitively.
                items.AddRange(saleMans.Select(s => new KeyValueCommonItemViewModel(
                    new KeyValueCommonResponse
                    {
                        Key = s.SaleManId.ToString(), Value = s.SaleManName
                    }, s.SaleManId.ToString().Equals(selectedKey))));
            }

            DropdownItemViewModels = items;
        }
    }
}
