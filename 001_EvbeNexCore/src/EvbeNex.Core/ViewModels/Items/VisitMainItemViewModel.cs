/*
 * One visit row on the dashboard. It mirrors the visit-list row but carries its own
 * received-report flag: the constructor stores it, and a click copies it into the shared DataModel
 * along with the dashboard origin before opening VisitDetailViewModel with the visit id. The
 * Status setter maps the report status to a localized label and colour.
 */
using System;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class VisitMainItemViewModel : BaseItemViewModel
    {
        private readonly ShortVisit _visit;
        /// <summary>
        /// Kept per row and only pushed to DataModel.JumpFromReceivedReport on click, so the last
        /// row clicked decides that shared value.
        /// </summary>
        private bool JumpFromReceivedReport { get; set; }
        public VisitMainItemViewModel(ShortVisit visit, bool _isStatusShown = false, bool jumpFromReceivedReport = false)
        {
            _visit = visit;
            // Status is set only when status display is wanted; otherwise StatusText stays null
            // and StatusColor keeps its default value.
            if (_isStatusShown)
            {
                Status = visit.VisitReportStatus;
            }

            IsStatusShown = _isStatusShown;
            JumpFromReceivedReport = jumpFromReceivedReport;
        }
        public string ArrangeTime => _visit.StartDate.ToString("dd/MM/yyyy");

        public string TypeOfVisit => _visit.VisitTypeText;

        public string CodeName
        {
            get
            {
                // Gives "code - name", or just the customer name when the code is null or empty.
                if (string.IsNullOrEmpty(_visit.CustomerCode))
                    return _visit.CustomerName;
                return _visit.CustomerCode + " - " + _visit.CustomerName;
            }
        }

        public bool IsStatusShown { get; set; }

        protected override void OnItemClick()
        {
            // Both shared flags are written before navigation starts, overwriting whatever an
            // earlier click left there.
            DataModel.JumpFromReceivedReport = JumpFromReceivedReport;
            DataModel.JumpFromToDetailVisit = JumpFromToDetailVisit.DashboardView;
            NavigationService.Navigate<VisitDetailViewModel, Guid>(_visit.Id);
        }

        private VisitReportStatus? _visisReportStatus;

        public VisitReportStatus? Status
        {
            get => _visisReportStatus;
            set
            {
                SetProperty(ref _visisReportStatus, value);
                if (value != null)
                    switch ((VisitReportStatus)value)
                    {
                        case VisitReportStatus.Approved:
                            StatusText = Strings[StringKey.VisitReportApproved];
                            StatusColor = ColorHelper.Green;
                            break;
                        case VisitReportStatus.Rejected:
                            StatusText = Strings[StringKey.VisitReportRejected];
                            StatusColor = ColorHelper.Red;
                            break;
                        // Sent always shows the sent label here, whatever the received-report flag
                        // holds.
                        case VisitReportStatus.Sent:
                            StatusText = Strings[StringKey.VisitReportSent];
                            StatusColor = ColorHelper.DarkGray;
                            break;
                        // Any other status, and a null status below, show the not-updated label in
                        // light blue.
                        default:
                            StatusText = Strings[StringKey.NotUpdatedYet];
                            StatusColor = ColorHelper.LightBlue;
                            break;
                    }
                else
                {
                    StatusText = Strings[StringKey.NotUpdatedYet];
                    StatusColor = ColorHelper.LightBlue;
                }
            }
        }

        private System.Drawing.Color _statusColor;

        public System.Drawing.Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }

        private string _statusText;

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }
    }
}
