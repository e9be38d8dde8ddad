/*
 * Deletes the visit whose id Prepare received when OK is pressed. It then shows a success or
 * failure message and sets whether the deletion worked as the result.
 */
using System;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Asks to confirm the deletion of a visit and deletes it; returns true when it was deleted
    /// </summary>
    public class PopupDeleteVisitViewModel : PopupViewModel<Guid, bool>
    {
        private readonly IVisitReportService _iVisitReportService;
        private Guid _visitId;

        public string Title => Strings["DeleteVisitTitle"].ToUpper();

        public string Content => Strings["DeleteVisitContent"];

        public PopupDeleteVisitViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
        }

        public override void Prepare(Guid visitId)
        {
            _visitId = visitId;
        }

        protected override async void OnOkClickHandler()
        {
            ChildMasterViewModel.ShowIndicator();
            var deletedId = await _iVisitReportService.DeleteVisit(_visitId);
            ChildMasterViewModel.HideIndicator();

            // The service returns an id. Guid.Empty is read as failure and any other id as
            // success, without comparing it to _visitId.
            var isDeleted = deletedId != Guid.Empty;
            ChildMasterViewModel.ShowMessage(Strings[isDeleted ? "DeleteVisitSuccess" : "DeleteVisitFail"]);
            SetResult(isDeleted);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
