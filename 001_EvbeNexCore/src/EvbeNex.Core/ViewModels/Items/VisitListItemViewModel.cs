/*
 * One row of the visit list. The constructor sets Status only when status display is wanted, and
 * the Status setter turns the report status into a localized label and colour. A click records
 * that the detail screen was reached from the list view, then opens VisitDetailViewModel with the
 * visit id.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Implement;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Enums;
using System;
using System.Drawing;

namespace EvbeNex.Core.ViewModels.Items
{
    public class VisitListItemViewModel : BaseItemViewModel
    {
        private readonly ShortVisit _visit;

        public VisitListItemViewModel(ShortVisit visit, bool _isStatusShown)
        {
            _visit = visit;
            // When status is hidden, Status is never set, so StatusText stays null and StatusColor
            // keeps its default value.
            if (_isStatusShown)
            {
                Status = visit.VisitReportStatus;
            }

            IsStatusShown = _isStatusShown;
        }
        public string ArrangeTime => _visit.StartDate.ToString("dd/MM/yyyy");
        public string TypeOfVisit => _visit.VisitTypeText;
        public string CodeName
        {
            get
            {
                // Gives "code - name", e.g. "C01 - Store", or just the customer name when the code
                // is null or empty.
                if (string.IsNullOrEmpty(_visit.CustomerCode))
                    return _visit.CustomerName;
                return _visit.CustomerCode + " - " + _visit.CustomerName;
            }
        }

        public bool IsStatusShown { get; set; }

        protected override void OnItemClick()
        {
            // Written to the shared DataModel before navigating; the value stays until something
            // else overwrites it.
            DataModel.JumpFromToDetailVisit = JumpFromToDetailVisit.ListVisitView;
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
                        case VisitReportStatus.Sent:
                            // The Sent label depends on the shared
                            // DataModel.JumpFromReceivedReport flag at the moment Status is set,
                            // which is construction time: "New" when it is true, otherwise the
                            // sent label. Changing the flag later does not update rows that
                            // already exist.
                            var str = DataModel.JumpFromReceivedReport ? StringKey.New : StringKey.VisitReportSent;
                            StatusText = Strings[str];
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

        private Color _statusColor;

        public Color StatusColor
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
