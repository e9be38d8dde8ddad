/*
 * One entry in a visit report's history, showing the update time, the sales manager's name and
 * note, and a status label with a colour. The constructor pushes the entry's status through a
 * write-only private property that picks the label and colour. It shows the comment area only when
 * the note has visible text.
 */
using System.Drawing;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class VisitReportHistoryItemViewModel : BaseItemViewModel
    {
        private string _statusText;
        private bool _isCommentShown;
        private Color _statusColor;
        private readonly VisitReportHistory _visitReportHistory;
        /// <summary>
        /// Two-digit day and month, four-digit year, then 24-hour hours and minutes.
        /// </summary>
        public string UpdateDate => _visitReportHistory.UpdatedTime.ToString("dd/MM/yyyy HH:mm");
        public string SaleManagerName => _visitReportHistory.SaleManagerName;
        public string VisitReportNote => _visitReportHistory.NoteFromSaleManager;
        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        public bool IsCommentShown
        {
            get => _isCommentShown;
            set => SetProperty(ref _isCommentShown, value);
        }

        public Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }

        /// <summary>
        /// Has no getter; it is set once from the constructor, and each set overwrites both
        /// StatusText and StatusColor.
        /// </summary>
        private VisitReportStatus VisitReportStatus
        {
            set
            {
                switch (value)
                {
                    case VisitReportStatus.Sent:
                        StatusText = Strings[StringKey.VisitReportSent];
                        StatusColor = ColorHelper.DarkGray;
                        break;
                    case VisitReportStatus.Approved:
                        StatusText = Strings[StringKey.VisitReportApproved];
                        StatusColor = ColorHelper.Green;
                        break;
                    case VisitReportStatus.Rejected:
                        StatusText = Strings[StringKey.VisitReportRejected];
                        StatusColor = ColorHelper.Red;
                        break;
                    // Statuses other than Sent, Approved and Rejected leave no label text but
                    // still use red.
                    default:
                        StatusText = null;
                        StatusColor = ColorHelper.Red;
                        break;
                }
            }
        }

        public VisitReportHistoryItemViewModel(VisitReportHistory visitReportHistory)
        {
            _visitReportHistory = visitReportHistory;
            VisitReportStatus = _visitReportHistory.VisitReportStatus;
            // A null, empty or whitespace-only note hides the comment.
            IsCommentShown = !string.IsNullOrWhiteSpace(_visitReportHistory.NoteFromSaleManager);
        }

        protected override void OnItemClick()
        {
        }
    }
}
