/*
 * Loads the history entries for one visit report when the popup is prepared and exposes them as
 * item view models for binding. Prepare starts the load without waiting for it, and a busy
 * indicator is shown only around the service call. A null or empty result shows a message and then
 * closes the popup after a delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using MvvmCross.Commands;
using MvvmCross.Base;
using EvbeNex.Core.DataModels;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupVisitReportHistoryViewModel : PopupViewModel<Guid>
    {
        private List<VisitReportHistoryItemViewModel> _visitReportHistoryItemViewModels;
        public string Title => Strings["VisitReportHistory"].ToUpper();
        public List<VisitReportHistoryItemViewModel> VisitReportHistoryItemViewModels
        {
            get => _visitReportHistoryItemViewModels;
            set => SetProperty(ref _visitReportHistoryItemViewModels, value);
        }
        private readonly IVisitReportService _visitReportService;

        public PopupVisitReportHistoryViewModel(IVisitReportService visitReportService)
        {
            _visitReportService = visitReportService;
        }

        protected override void UnRegisterEvent()
        {
            
        }

        public override void Prepare(Guid visitReportId)
        {
            GetVisitReportHistories(visitReportId);
        }

        /// <summary>
        /// This is async void, so Prepare returns before the service call completes, and an
        /// exception from the call cannot reach Prepare's caller.
        /// </summary>
        private async void GetVisitReportHistories(Guid visitReportId)
        {
            ChildMasterViewModel.ShowIndicator();
            var result = await _visitReportService.GetVisitReportHistories(visitReportId);
            ChildMasterViewModel.HideIndicator();
            // Null and empty results are handled alike: the message is shown and
            // OnCancelClickHandler runs through ExecuteWithOffset with an offset of 3000, so the
            // popup closes on its own.
            if (result == null || !result.Any())
            {
                ChildMasterViewModel.ShowMessage(Strings["NoVisitReportHistoryAvailable"]);
                ExecutionHelper.ExecuteWithOffset(OnCancelClickHandler, 3000);
                return;
            }

            // Each history entry becomes one item view model, and the whole list is assigned at
            // once through SetProperty.
            VisitReportHistoryItemViewModels = result.Select(k => new VisitReportHistoryItemViewModel(k)).ToList();
        }
    }
}
