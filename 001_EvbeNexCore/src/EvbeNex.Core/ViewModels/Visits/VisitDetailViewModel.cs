/*
 * Shows the details of one visit and its report. Prepare stores the visit id. OnActive loads the
 * visit through the visit report service, and GetVisitDetail copies the response into formatted
 * bindable properties and decides which sections and button groups appear. The action commands
 * open other screens. Before most of them navigate, they set the shared
 * DataModel.JumpFromDetailVisitToOther flag, and OnBackMessage reads that flag together with
 * DataModel.JumpFromToDetailVisit to decide whether this screen closes itself.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Input;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Messages;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Visits
{
    public class VisitDetailViewModel : ChildDetailViewModel<Guid>
    {
        /// <summary>
        /// Used only by GetVisitDetail to fetch the visit by id.
        /// </summary>
        private readonly IVisitReportService _iVisitReportService;

        /// <summary>
        /// Holds the last response loaded by GetVisitDetail and stays null until a load succeeds.
        /// OnEditVisit and OnDeleteVisist read it, so they depend on a completed load.
        /// </summary>
        private VisitResponse _visitDetail;
        /// <summary>
        /// Set in Prepare. OnActive reloads with it, and the update, feedback and history screens
        /// receive it as their parameter.
        /// </summary>
        private Guid _visitId;

        private string _saleManName;
        private string _customerCode;
        private string _customerName;
        private string _contactName;
        private string _createdTime;
        private Color _statusColor;
        private string _statusText;
        /// <summary>
        /// Backing field for Status. Writing Status through its setter also sets StatusText and
        /// StatusColor.
        /// </summary>
        private VisitReportStatus? _visisReportStatus;
        private string _startDate;
        private string _endDate;
        private string _visitType;
        private string _visitReason;
        private string _goalOfVisit;
        private string _location;
        private string _participant;

        private bool _isCustomerInfoShown;
        private bool _isReportInfoShown;
        private bool _isVisitInfoShown;
        /// <summary>
        /// True only when the loaded report status is non-null and is not NotCreated.
        /// </summary>
        private bool _isHasReportInfo;
        private bool _isSentReport;
        private string _reportContent;

        private string _updateTime;
        private string _nextVisitDate;
        private string _feedBackContent;
        private string _feedBackBy;
        private string _feedBackTime;

        private bool _isFeedbackReporrtShown;
        private bool _hasFeedbackReporrt;

        /// <summary>
        /// GetVisitDetail sets these four button-group flags together from the viewer role and
        /// report status. Each branch that matches sets at most one of them to true.
        /// </summary>
        private bool _isOnlyFeedbackShown;
        private bool _isOnlyReportHistoryShown;
        private bool _isHistoryAndEditShown;
        private bool _isDeleteEditAndUpdateShown;
        /// <summary>
        /// Hides or shows the whole button area, on top of the four flags above.
        /// </summary>
        private bool _isGroupButtonShown;

        private int _attachFileCount;

        private ObservableCollection<AttachFileItemViewModel> _attachFileItemViewModels;

        private ICommand _collapseCustomerInfoCommand;
        private ICommand _toggleVisitInfoCommand;
        private ICommand _toggleReportInfoCommand;
        private ICommand _toggleFeedbackReportInfoCommand;
        private ICommand _deleteVisitCommand;
        private ICommand _editVisitCommand;
        private ICommand _updateReportCommand;
        private ICommand _feedbackCommand;
        private ICommand _showHistoryCommand;

        public VisitDetailViewModel(IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
            // Starts true so the button area is visible before the first load. GetVisitDetail sets
            // it back to true on every load before it may hide the area for a sent report.
            IsGroupButtonShown = true;
        }

        #region Properties

        /// <summary>
        /// A localized heading, upper-cased on each read. It has no setter and raises no change
        /// notification.
        /// </summary>
        public string VisitInofo
        {
            get
            {
                return Strings["VisitInfor"].ToUpper();
            }
        }

        public string SaleManName
        {
            get => _saleManName;
            set => SetProperty(ref _saleManName, value);
        }

        public string CustomerCode
        {
            get => _customerCode;
            set => SetProperty(ref _customerCode, value);
        }

        public string CustomerName
        {
            get => _customerName;
            set => SetProperty(ref _customerName, value);
        }

        public string ContactName
        {
            get => _contactName;
            set => SetProperty(ref _contactName, value);
        }

        public string CreatedTime
        {
            get => _createdTime;
            set => SetProperty(ref _createdTime, value);
        }

        public Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        /// <summary>
        /// The setter stores the value and then derives the label and colour, even when the value
        /// is unchanged. For example, Rejected gives the "VisitReportRejected" text in red,
        /// Approved gives green, and Sent gives dark gray. Null and any unlisted value, such as
        /// NotCreated, give "NotUpdatedYet" in light blue.
        /// </summary>
        public VisitReportStatus? Status
        {
            get => _visisReportStatus;
            set
            {
                SetProperty(ref _visisReportStatus, value);
                if (value != null)
                {
                    switch (value)
                    {
                        case VisitReportStatus.Approved:
                            StatusText = Strings["VisitReportApproved"];
                            StatusColor = ColorHelper.Green;
                            break;

                        case VisitReportStatus.Rejected:
                            StatusText = Strings["VisitReportRejected"];
                            StatusColor = ColorHelper.Red;
                            break;

                        case VisitReportStatus.Sent:
                            // The label for Sent depends on the shared
                            // DataModel.JumpFromReceivedReport flag. When it is true, the text is
                            // "New"; otherwise it is "VisitReportSent". The chosen string ends up
                            // in StatusText.
                            StatusText = DataModel.JumpFromReceivedReport ? StatusText = Strings["New"] : StatusText = Strings["VisitReportSent"];
                            StatusColor = ColorHelper.DarkerGray;
                            break;

                        default:
                            StatusText = Strings["NotUpdatedYet"];
                            StatusColor = ColorHelper.LightBlue;
                            break;
                    }
                }
                else
                {
                    StatusText = Strings["NotUpdatedYet"];
                    StatusColor = ColorHelper.LightBlue;
                }
            }
        }

        public string StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        public string EndDate
        {
            get => _endDate;
            set => SetProperty(ref _endDate, value);
        }

        public string VisitTypeDisplay
        {
            get => _visitType;
            set => SetProperty(ref _visitType, value);
        }

        public string VisitReasonDisplay
        {
            get => _visitReason;
            set => SetProperty(ref _visitReason, value);
        }

        public string GoalOfVisit
        {
            get => _goalOfVisit;
            set => SetProperty(ref _goalOfVisit, value);
        }

        public string Location
        {
            get => _location;
            set => SetProperty(ref _location, value);
        }

        public string Participant
        {
            get => _participant;
            set => SetProperty(ref _participant, value);
        }

        public bool IsCustomerInfoShown
        {
            get => _isCustomerInfoShown;
            set => SetProperty(ref _isCustomerInfoShown, value);
        }

        public bool IsReportInfoShown
        {
            get => _isReportInfoShown;
            set => SetProperty(ref _isReportInfoShown, value);
        }

        public bool IsVisitInfoShown
        {
            get => _isVisitInfoShown;
            set => SetProperty(ref _isVisitInfoShown, value);
        }

        public bool IsHasReportInfo
        {
            get => _isHasReportInfo;
            set => SetProperty(ref _isHasReportInfo, value);
        }

        public bool IsSentReport
        {
            get => _isSentReport;
            set => SetProperty(ref _isSentReport, value);
        }

        public string ReportContent
        {
            get => _reportContent;
            set => SetProperty(ref _reportContent, value);
        }

        public string ReportDate
        {
            get => _updateTime;
            set => SetProperty(ref _updateTime, value);
        }

        public string NextVisitDate
        {
            get => _nextVisitDate;
            set => SetProperty(ref _nextVisitDate, value);
        }

        public string FeedBackContent
        {
            get => _feedBackContent;
            set => SetProperty(ref _feedBackContent, value);
        }

        public string FeedBackBy
        {
            get => _feedBackBy;
            set => SetProperty(ref _feedBackBy, value);
        }

        public string FeedBackTime
        {
            get => _feedBackTime;
            set => SetProperty(ref _feedBackTime, value);
        }

        public bool IsFeedbackReportShown
        {
            get => _isFeedbackReporrtShown;
            set => SetProperty(ref _isFeedbackReporrtShown, value);
        }

        public bool HasFeedbackReport
        {
            get => _hasFeedbackReporrt;
            set => SetProperty(ref _hasFeedbackReporrt, value);
        }

        public bool IsOnlyFeedbackShown
        {
            get => _isOnlyFeedbackShown;
            set => SetProperty(ref _isOnlyFeedbackShown, value);
        }

        public bool IsOnlyReportHistoryShown
        {
            get => _isOnlyReportHistoryShown;
            set => SetProperty(ref _isOnlyReportHistoryShown, value);
        }

        public bool IsHistoryAndEditShown
        {
            get => _isHistoryAndEditShown;
            set => SetProperty(ref _isHistoryAndEditShown, value);
        }

        public bool IsDeleteEditAndUpdateShown
        {
            get => _isDeleteEditAndUpdateShown;
            set => SetProperty(ref _isDeleteEditAndUpdateShown, value);
        }

        public bool IsGroupButtonShown
        {
            get => _isGroupButtonShown;
            set => SetProperty(ref _isGroupButtonShown, value);
        }

        public int AttachFileCount
        {
            get => _attachFileCount;
            set => SetProperty(ref _attachFileCount, value);
        }

        public string VisitReport
        {
            get
            {
                return Strings["VisitReport"].ToUpper();
            }
        }

        public string FeedbackInfo
        {
            get
            {
                return Strings["FeedbackInfo"].ToUpper();
            }
        }

        public ObservableCollection<AttachFileItemViewModel> AttachFileItemViewModels
        {
            get => _attachFileItemViewModels;
            set => SetProperty(ref _attachFileItemViewModels, value);
        }

        /// <summary>
        /// Each command is created on first read and cached in its field, so bindings get the same
        /// instance each time.
        /// </summary>
        public ICommand ToggleCustomerInfoCommand => _collapseCustomerInfoCommand ?? (_collapseCustomerInfoCommand = new MvxLockedButtonCommand(ToggleCustomerInfo));

        public ICommand ToggleVisitInfoCommand => _toggleVisitInfoCommand ?? (_toggleVisitInfoCommand = new MvxLockedButtonCommand(ToggleVisitInfo));

        public ICommand ToggleReportInfoCommand => _toggleReportInfoCommand ?? (_toggleReportInfoCommand = new MvxLockedButtonCommand(ToggleReportInfo));

        public ICommand ToggleFeedbackReportInfoCommand => _toggleFeedbackReportInfoCommand ?? (_toggleFeedbackReportInfoCommand = new MvxLockedButtonCommand(ToggleFeedbackReportInfo));

        public ICommand DeleteVisistCommand => _deleteVisitCommand ?? (_deleteVisitCommand = new MvxLockedButtonCommand(OnDeleteVisist));

        public ICommand EditVisitCommand => _editVisitCommand ?? (_editVisitCommand = new MvxLockedButtonCommand(OnEditVisit));

        public ICommand UpdateReportCommand => _updateReportCommand ?? (_updateReportCommand = new MvxLockedButtonCommand(OnUpdateReport));

        public ICommand FeedbackCommand => _feedbackCommand ?? (_feedbackCommand = new MvxLockedButtonCommand(OnFeedback));

        public ICommand ShowHistoryCommand => _showHistoryCommand ?? (_showHistoryCommand = new MvxLockedButtonCommand(OnShowHistory));
        #endregion Properties

        /// <summary>
        /// Clears the shared "navigated on from detail" flag for the newly opened visit, so a later
        /// back message can close this screen when it was opened from the dashboard.
        /// </summary>
        public override void Prepare(Guid visitId)
        {
            DataModel.JumpFromDetailVisitToOther = false;
            _visitId = visitId;
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// The base handling runs first. The screen then closes only when no action here has
        /// navigated elsewhere and the detail was reached from the dashboard. The action methods
        /// set JumpFromDetailVisitToOther to true before navigating, which stops a back message
        /// coming from their screens from closing this one.
        /// </summary>
        protected internal override void OnBackMessage(BackMessage obj)
        {
            base.OnBackMessage(obj);
            if (DataModel.JumpFromDetailVisitToOther == false
                && DataModel.JumpFromToDetailVisit == JumpFromToDetailVisit.DashboardView)
            {
                NavigationService.Close(this);
            }
        }

        /// <summary>
        /// The add-visit icon on the parent is hidden, and the visit is reloaded on every call.
        /// Changes made in the edit or update screens therefore appear whenever this runs again.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.IsAddVisitIconShown = false;
            GetVisitDetail(_visitId);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ChildMasterViewModel.LeftIconType = MenuIcon.Back;
        }

        /// <summary>
        /// This is async void, so callers cannot await it. The properties are filled only after the
        /// service call completes, and the indicator is shown only while the request is pending.
        /// </summary>
        private async void GetVisitDetail(Guid id)
        {
            ChildMasterViewModel.ShowIndicator(null);
            _visitDetail = await _iVisitReportService.GetVisitById(id);
            ChildMasterViewModel.HideIndicator();
            // A null response shows a server-failure message and closes the screen. No properties
            // or flags are changed in that case.
            if (_visitDetail == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                Close();
                return;
            }

            SaleManName = _visitDetail.FullName;
            // Uses day/month/year with 24-hour time. ReportDate below puts the time before the
            // date.
            CreatedTime = _visitDetail.CreatedTime.ToString("dd/MM/yyyy HH:mm");
            // Falls back to the potential-customer code when CustomerCode is null or empty.
            CustomerCode = !string.IsNullOrEmpty(_visitDetail.CustomerCode) ? _visitDetail.CustomerCode : _visitDetail.PotentialCode;
            CustomerName = _visitDetail.CustomerName;
            ContactName = _visitDetail.ProUserContactText;
            StartDate = _visitDetail.StartDate.ToString("dd/MM/yyyy");
            // The "other" text wins whenever it is non-null, even when it is empty, because ??
            // tests only for null.
            VisitTypeDisplay = _visitDetail.VisitTypeOtherText ?? _visitDetail.VisitTypeText;
            VisitReasonDisplay = _visitDetail.VisitReasonOtherText ?? _visitDetail.VisitReasonText;
            Location = _visitDetail.Location;
            Participant = _visitDetail.Participants;
            ReportContent = _visitDetail.Content;
            // A null ReportDate or NextVisit leaves the property null, not an empty string.
            ReportDate = _visitDetail.ReportDate?.ToString("HH:mm dd/MM/yyyy");
            NextVisitDate = _visitDetail.NextVisit?.ToString("dd/MM/yyyy");

            // When the attachment list is null, AttachFileItemViewModels and AttachFileCount keep
            // their previous values: null and 0 on the first load, or whatever an earlier load
            // set.
            if (_visitDetail.VisitAttachments != null)
            {
                AttachFileItemViewModels = new ObservableCollection<AttachFileItemViewModel>();
                foreach (var attachment in _visitDetail.VisitAttachments)
                {
                    // Each attachment becomes an item built from its name and path. The remaining
                    // arguments are fixed for every item.
                    AttachFileItemViewModels.Add(new AttachFileItemViewModel(attachment.AttachmentName, "", attachment.Path, false, true));
                }

                // The count is taken after the loop, so it equals the number of attachments in the
                // response.
                AttachFileCount = AttachFileItemViewModels.Count;
            }

            // True when the current user is the visit's sale manager but not its salesman. A user
            // who holds both roles is treated as the owner and goes to the else branch below.
            var isUserViewVisitReport = _visitDetail.SaleManagerId == DataModel.CurrentUser.Id && DataModel.CurrentUser.Id != _visitDetail.SalesManId;

            FeedBackContent = _visitDetail.FeedbackContent;
            FeedBackBy = _visitDetail.FeedbackBy;
            // Treats a null status and NotCreated alike, as "no report yet".
            IsHasReportInfo = _visitDetail.VisitReportStatus != null && _visitDetail.VisitReportStatus != VisitReportStatus.NotCreated;
            HasFeedbackReport = !string.IsNullOrEmpty(FeedBackContent);
            // FeedBackTime is set only when feedback text exists. Otherwise it keeps any value
            // from an earlier load.
            if (HasFeedbackReport)
            {
                FeedBackTime = _visitDetail.FeedbackTime.ToString("dd/MM/yyyy HH:mm");
            }
            // Every load expands the visit and customer sections again, resetting any toggles the
            // user made. The report and feedback sections open only when they have content.
            IsVisitInfoShown = true;
            IsCustomerInfoShown = true;
            IsReportInfoShown = !string.IsNullOrEmpty(ReportContent);
            IsFeedbackReportShown = !string.IsNullOrEmpty(FeedBackContent);
            IsGroupButtonShown = true;


            // Status is assigned only when a report exists. Without one, StatusText and
            // StatusColor keep their previous values, which are unset on the first load.
            if (IsHasReportInfo)
            {
                Status = _visitDetail.VisitReportStatus;
            }

            // The title is left alone when the shared flag says the screen was reached from the
            // update-report screen. Otherwise, the visit title is used when there is no report and
            // the start date is today or later. For example, a visit with no report that started
            // yesterday gets the report title.
            if (DataModel.JumpFromUpdateReportVisitView != JumpFromUpdateReportVisitView.UpdateReport)
            {
                // Compares only the date parts, in local time, so the time of day plays no role.
                if (IsHasReportInfo == false && _visitDetail.StartDate.Date >= DateTime.Now.Date)
                {
                    ChildMasterViewModel.Title = Strings["VisitDetailTilte"].ToUpper();
                }
                else
                {
                    ChildMasterViewModel.Title = Strings["ReportDetailTitle"].ToUpper();
                }
            }

            // The manager's view. A sent report offers only the feedback action, and any other
            // status offers only the report history.
            if (isUserViewVisitReport)
            {
                if (_visitDetail.VisitReportStatus == VisitReportStatus.Sent)
                {
                    IsOnlyFeedbackShown = true;
                    IsHistoryAndEditShown = false;
                    IsOnlyReportHistoryShown = false;
                    IsDeleteEditAndUpdateShown = false;
                }
                else
                {
                    IsOnlyFeedbackShown = false;
                    IsHistoryAndEditShown = false;
                    IsOnlyReportHistoryShown = true;
                    IsDeleteEditAndUpdateShown = false;
                }
            }
            else
            {
                // The owner's view. With no report yet, delete, edit and update are offered. A
                // status that matches none of the branches leaves the flags as an earlier load or
                // the constructor left them.
                if (_visitDetail.VisitReportStatus == null || _visitDetail.VisitReportStatus == VisitReportStatus.NotCreated)
                {
                    IsOnlyFeedbackShown = false;
                    IsHistoryAndEditShown = false;
                    IsOnlyReportHistoryShown = false;
                    IsDeleteEditAndUpdateShown = true;
                }
                else if (_visitDetail.VisitReportStatus == VisitReportStatus.Sent)
                {
                    // A sent report that the owner is viewing hides the whole button area, because
                    // every group flag is false.
                    IsGroupButtonShown = false;
                    IsOnlyFeedbackShown = false;
                    IsHistoryAndEditShown = false;
                    IsOnlyReportHistoryShown = false;
                    IsDeleteEditAndUpdateShown = false;
                }
                else if (_visitDetail.VisitReportStatus == VisitReportStatus.Rejected)
                {
                    // A rejected report offers history and edit, so the owner can revise it.
                    IsOnlyFeedbackShown = false;
                    IsHistoryAndEditShown = true;
                    IsOnlyReportHistoryShown = false;
                    IsDeleteEditAndUpdateShown = false;
                }
                else if (_visitDetail.VisitReportStatus == VisitReportStatus.Approved)
                {
                    // An approved report offers only the history.
                    IsOnlyFeedbackShown = false;
                    IsHistoryAndEditShown = false;
                    IsOnlyReportHistoryShown = true;
                    IsDeleteEditAndUpdateShown = false;
                }
            }
        }

        //---------------------------------------------- ACTION BUTTON
        private void OnUpdateReport()
        {
            // Setting the flag before navigating stops OnBackMessage from closing this screen
            // while the update screen is in use.
            DataModel.JumpFromDetailVisitToOther = true;
            NavigationService.Navigate<UpdateReportViewModel, Guid>(_visitId);
        }

        private void OnEditVisit()
        {
            DataModel.JumpFromDetailVisitToOther = true;
            // Passes the loaded response, not the id, so a load must have completed before this
            // command is used.
            NavigationService.Navigate<CreateVisitViewModel, VisitResponse>(_visitDetail);
        }

        private async void OnDeleteVisist()
        {
            // The popup returns true only when the delete was confirmed. On false, nothing changes
            // and the screen stays open.
            var result = await NavigationService.Navigate<PopupDeleteVisitViewModel, Guid, bool>(_visitDetail.Id);

            if (result)
            {
                // Marks the return path as the dashboard and clears the flag before closing,
                // matching the conditions that OnBackMessage checks.
                DataModel.JumpFromDetailVisitToOther = false;
                DataModel.JumpFromToDetailVisit = JumpFromToDetailVisit.DashboardView;
                Close();
            }
        }

        private void OnShowHistory()
        {
            // Unlike the other actions, this leaves JumpFromDetailVisitToOther unchanged before
            // opening the history popup.
            NavigationService.Navigate<PopupVisitReportHistoryViewModel, Guid>(_visitId);
        }

        private void OnFeedback()
        {
            // As with the update action, the flag is set first so that a back message from the
            // feedback screen does not close this one.
            DataModel.JumpFromDetailVisitToOther = true;
            NavigationService.Navigate<ReportResponseViewModel, Guid>(_visitId);
        }

        /// <summary>
        /// The four toggle methods each flip one section's visibility flag. They have no other
        /// effect, and the next load resets them.
        /// </summary>
        private void ToggleReportInfo()
        {
            IsReportInfoShown = !IsReportInfoShown;
        }

        private void ToggleVisitInfo()
        {
            IsVisitInfoShown = !IsVisitInfoShown;
        }

        private void ToggleCustomerInfo()
        {
            IsCustomerInfoShown = !IsCustomerInfoShown;
        }

        private void ToggleFeedbackReportInfo()
        {
            IsFeedbackReportShown = !IsFeedbackReportShown;
        }
    }
}
