/*
 * Lets the user approve or reject a visit report and send optional feedback text. Prepare stores
 * the visit id. The Approved and Rejected commands toggle two flags, and each toggle clears the
 * other flag. Send validates the input and then calls the approve or reject service with a
 * VisitFeedback. It shows a success message and closes the screen only when the service returns a
 * non-empty Guid. The title and the menu visibility are reapplied both when the view appears and
 * when it becomes active again.
 */
using EvbeNex.Core.Customs;
using MvvmCross.Commands;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.Services.Inteface;
using System;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Visits
{
    public class ReportResponseViewModel : ChildDetailViewModel<Guid>
    {
        private readonly IVisitReportService _visitReportService;
        private Guid _visitId;
        private string _result;
        private bool _isApproved;
        private bool _isRejected;

        public string Result
        {
            get => _result;
            set => SetProperty(ref _result, value);
        }

        public bool IsApproved
        {
            get => _isApproved;
            set => SetProperty(ref _isApproved, value);
        }

        public bool IsRejected
        {
            get => _isRejected;
            set => SetProperty(ref _isRejected, value);
        }

        /// <summary>
        /// The commands are built here, so they exist before any binding reads them.
        /// </summary>
        public ReportResponseViewModel(IVisitReportService iVisitReportService)
        {
            _visitReportService = iVisitReportService;
            InitCommand();
            MasterViewModel.Instance.Title = Strings["ReportResponseTitle"].ToUpper();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ChildMasterViewModel.Title = Strings["ReportResponseTitle"].ToUpper();
            ChildMasterViewModel.IsBottomMenuShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
        }

        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.Title = Strings["ReportResponseTitle"].ToUpper();
            ChildMasterViewModel.IsBottomMenuShown = false;
            ChildMasterViewModel.IsAddVisitIconShown = false;
        }

        public MvxCommand SendCommand { get; private set; }

        public MvxCommand ApprovedCommand { get; private set; }

        public MvxCommand RejectedCommand { get; private set; }
        
        protected override void UnRegisterEvent()
        {
        }

        private void InitCommand()
        {
            SendCommand = new MvxLockedButtonCommand(OnSendCommand);
            ApprovedCommand = new MvxLockedButtonCommand(OnApprovedCommand);
            RejectedCommand = new MvxLockedButtonCommand(OnRejectedCommand);
        }

        /// <summary>
        /// The toggle commands keep at most one of IsApproved and IsRejected set, so normally only
        /// one service call runs. If the returned Guid is empty, the indicator is hidden but no
        /// message is shown and the screen stays open.
        /// </summary>
        private async void OnSendCommand()
        {
            if (Validate())
            {
                ChildMasterViewModel.ShowIndicator();
                Guid result;
                if (IsApproved)
                {
                    result = await _visitReportService.ApproveReport(new VisitFeedback { VisitId = _visitId, Content = Result });
                    ChildMasterViewModel.HideIndicator();
                    if (!Guid.Empty.Equals(result))
                    {
                        ChildMasterViewModel.ShowMessage(Strings["ApproveReportSuccessfully"]);
                        Close();
                    }
                }

                if (IsRejected)
                {
                    result = await _visitReportService.RejectReport(new VisitFeedback { VisitId = _visitId, Content = Result });
                    ChildMasterViewModel.HideIndicator();
                    if (!Guid.Empty.Equals(result))
                    {
                        ChildMasterViewModel.ShowMessage(Strings["RejectReportSuccessfully"]);
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// A choice is mandatory, but Result may be null or empty. Text of exactly 500 characters
        /// passes, and 501 is rejected.
        /// </summary>
        private bool Validate()
        {
            if (!IsApproved && !IsRejected)
            {
                MasterViewModel.Instance.ShowMessage(Strings["ResultResponseRequired"]);
                return false;
            }

            if (!string.IsNullOrEmpty(Result) && Result.Length > 500)
            {
                MasterViewModel.Instance.ShowMessage(Strings["LongContentError"]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pressing Approve twice clears it. Pressing it while Rejected is set switches the choice:
        /// Approved false and Rejected true become Approved true and Rejected false.
        /// </summary>
        private void OnApprovedCommand()
        {
            IsApproved = !IsApproved;
            if (IsRejected)
            {
                IsRejected = !IsRejected;
            }
        }

        private void OnRejectedCommand()
        {
            IsRejected = !IsRejected;
            if (IsApproved)
            {
                IsApproved = !IsApproved;
            }
        }

        /// <summary>
        /// Stores the id that OnSendCommand puts into the feedback, and clears the
        /// JumpFromDetailVisitToOther flag on the shared DataModel.
        /// </summary>
        public override void Prepare(Guid visitId)
        {
            DataModel.JumpFromDetailVisitToOther = false;
            _visitId = visitId;
        }
    }
}
