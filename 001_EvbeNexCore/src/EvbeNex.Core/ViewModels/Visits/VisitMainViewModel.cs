/*
 * Drives the visit dashboard. Each time the screen becomes active, OnActive sets the master
 * toolbar state and starts GetData. GetData loads three dashboard lists (visits, reports, received
 * reports) plus two draft-filtered count objects from IVisitReportService. It wraps each list
 * entry in a VisitMainItemViewModel and formats each count into a string property. The three
 * Is*ListShown flags are derived from the lists, and each list setter raises the matching flag's
 * change so bindings refresh. The see-more commands set DataModel.JumpFromReceivedReport and then
 * open the matching list screen.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using MvvmCross.Commands;
using System;


namespace EvbeNex.Core.ViewModels.Visits
{
    public class VisitMainViewModel : DetailViewModel
    {
        /// <summary>
        /// Injected through the constructor; supplies every list and count loaded in GetData.
        /// </summary>
        private readonly IVisitReportService _iVisitReportService;
        private ICommand _seeMoreCommand;
        private ICommand _seeMoreReportCommand;
        private ICommand _seeMoreReceivedReportCommand;
        private ICommand _loadDataCommand;
        private string _statusCount;
        private string _notYetUpdatedReportCount;
        private string _newReceivedReportCount;
        private string _approvedReceivedReportCount;
        private string _approvedReportCount;
        private string _sentReportCount;
        private string _rejectedReportCount;
        private string _rejectedReceivedReportCount;
        private bool _isNoVisitOrReportShown;
        /// <summary>
        /// Created empty in the constructor and replaced wholesale in GetData rather than edited in
        /// place.
        /// </summary>
        private List<VisitMainItemViewModel> _visitMainItemViewModel;
        private List<VisitMainItemViewModel> _reportMainItemViewModel;
        private List<VisitMainItemViewModel> _receivedReportMainItemViewModel;
        /// <summary>
        /// Each command is created on its first read and cached in its field. The see-more commands
        /// use MvxLockedButtonCommand, while loading uses a plain MvxCommand.
        /// </summary>
        public ICommand SeeMoreCommand => _seeMoreCommand ?? (_seeMoreCommand = new MvxLockedButtonCommand(OnSeeMoreVisitCommand));
        public ICommand SeeMoreReportCommand => _seeMoreReportCommand ?? (_seeMoreReportCommand = new MvxLockedButtonCommand(OnSeeMoreReportCommand));
        public ICommand SeeMoreReceivedReportCommand => _seeMoreReceivedReportCommand ?? (_seeMoreReceivedReportCommand = new MvxLockedButtonCommand(OnSeeMoreReceivedReportCommand));
        public ICommand LoadDataCommand => _loadDataCommand ?? (_loadDataCommand = new MvxCommand(LoadData));

        public string SeeMoreText => Strings["SeeMore"];
        public string SeeMoreTitle => Strings["VisitList"].ToUpper();
        public string SeeMoreReportTitle => Strings["ReportList"].ToUpper();
        public string SeeMoreReceivedReportTitle => Strings["ReceivedReport"].ToUpper();
        public string NextVisit => Strings[nameof(NextVisit)];
        /// <summary>
        /// Each count string is set only from GetData; SetProperty raises a change notification
        /// only when the new value differs.
        /// </summary>
        public string StatusCount
        {
            get => _statusCount;
            set => SetProperty(ref _statusCount, value);
        }
        public string NotYetUpdatedReportCount
        {
            get => _notYetUpdatedReportCount;
            set => SetProperty(ref _notYetUpdatedReportCount, value);
        }
        public string NewReceivedReportCount
        {
            get => _newReceivedReportCount;
            set => SetProperty(ref _newReceivedReportCount, value);
        }
        public string ApprovedReceivedReportCount
        {
            get => _approvedReceivedReportCount;
            set => SetProperty(ref _approvedReceivedReportCount, value);
        }
        public string ApprovedReportCount
        {
            get => _approvedReportCount;
            set => SetProperty(ref _approvedReportCount, value);
        }
        public string SentReportCount
        {
            get => _sentReportCount;
            set => SetProperty(ref _sentReportCount, value);
        }
        public string RejectedReportCount
        {
            get => _rejectedReportCount;
            set => SetProperty(ref _rejectedReportCount, value);
        }
        public string RejectedReceivedReportCount
        {
            get => _rejectedReceivedReportCount;
            set => SetProperty(ref _rejectedReceivedReportCount, value);
        }
        public bool IsNoVisitOrReportShown
        {
            get => _isNoVisitOrReportShown;
            set => SetProperty(ref _isNoVisitOrReportShown, value);
        }
        /// <summary>
        /// These flags have no backing field, so nothing notifies for them on its own; the list
        /// setters below raise their changes.
        /// </summary>
        public bool IsVisitListShown => VisitMainItemViewModels.Any();
        public bool IsReportListShown => ReportMainItemViewModels.Any();
        public bool IsReceivedReportListShown => ReceivedReportMainItemViewModels.Any();
        public List<VisitMainItemViewModel> VisitMainItemViewModels
        {
            get => _visitMainItemViewModel;
            set
            {
                // Raised after SetProperty so a bound view re-reads the flag against the new list.
                SetProperty(ref _visitMainItemViewModel, value);
                RaisePropertyChanged(nameof(IsVisitListShown));
            }
        }
        public List<VisitMainItemViewModel> ReportMainItemViewModels
        {
            get => _reportMainItemViewModel;
            set
            {
                SetProperty(ref _reportMainItemViewModel, value);
                RaisePropertyChanged(nameof(IsReportListShown));
            }
        }
        public List<VisitMainItemViewModel> ReceivedReportMainItemViewModels
        {
            get => _receivedReportMainItemViewModel;
            set
            {
                SetProperty(ref _receivedReportMainItemViewModel, value);
                RaisePropertyChanged(nameof(IsReceivedReportListShown));
            }
        }

        /// <summary>
        /// The lists start empty so the Any-based flags can be read, and report false, before the
        /// first load finishes.
        /// </summary>
        public VisitMainViewModel( IVisitReportService iVisitReportService)
        {
            _iVisitReportService = iVisitReportService;
            VisitMainItemViewModels = new List<VisitMainItemViewModel>();
            ReportMainItemViewModels = new List<VisitMainItemViewModel>();
            ReceivedReportMainItemViewModels = new List<VisitMainItemViewModel>();
        }

        private void LoadData()
        {
        }

        /// <summary>
        /// Runs fire-and-forget from OnActive. The five service calls are awaited one after
        /// another, with the busy indicator shown for the whole sequence.
        /// </summary>
        private async void GetData(int page, VisitReportStatus? status)
        {
            MasterViewModel.Instance.ShowIndicator();
            var visits = await _iVisitReportService.GetVisitDashboard();
            var reports = await _iVisitReportService.GetReportDashboard();
            var receivedReport = await _iVisitReportService.GetReceivedReportDashboard();

            // Both count requests use the Draft status filter.
            var visitReportsCount = await _iVisitReportService.GetVisitReportCount(new VisitFilter
            {
                Status = VisitReportStatus.Draft
            });
            var receivedReportsCount = await _iVisitReportService.GetReceivedReportCount(new VisitFilter
            {
                Status = VisitReportStatus.Draft
            });

            // The indicator is hidden before the results are applied to the properties.
            MasterViewModel.Instance.HideIndicator();

            // A null result leaves the list from the previous load in place, along with its shown
            // flag.
            if (visits != null)
            {
                VisitMainItemViewModels = visits.Select(k => new VisitMainItemViewModel(k))
                    .ToList();
            }

            if (reports != null)
            {
                // Reports pass true as the second constructor argument; received reports add a
                // second true, while visits use the one-argument form.
                ReportMainItemViewModels = reports.Select(k => new VisitMainItemViewModel(k, true))
                    .ToList();
            }

            if (receivedReport != null)
            {
                ReceivedReportMainItemViewModels = receivedReport.Select(k => new VisitMainItemViewModel(k, true, true))
                    .ToList();
            }

            // A null count object passes null into ConvertToStatusFormat instead of throwing on
            // the member access.
            StatusCount = (visitReportsCount?.VisitCount).ConvertToStatusFormat();
            NotYetUpdatedReportCount = (visitReportsCount?.ReportNotYetUpdatedCount).ConvertToStatusFormat();
            ApprovedReportCount = (visitReportsCount?.ReportApprovedCount).ConvertToStatusFormat();
            SentReportCount = (visitReportsCount?.ReportSentCount).ConvertToStatusFormat();
            RejectedReportCount = (visitReportsCount?.ReportRejectedCount).ConvertToStatusFormat();
            ApprovedReceivedReportCount = (receivedReportsCount?.ReportApprovedCount).ConvertToStatusFormat();
            // The new received count is taken from the received counts' ReportSentCount.
            NewReceivedReportCount = (receivedReportsCount?.ReportSentCount).ConvertToStatusFormat();
            RejectedReceivedReportCount = (receivedReportsCount?.ReportRejectedCount).ConvertToStatusFormat();
            // Computed last so it reflects all three lists as just assigned. It is a stored
            // property, so nothing else refreshes it.
            IsNoVisitOrReportShown = !IsVisitListShown && !IsReportListShown && !IsReceivedReportListShown;
        }

        /// <summary>
        /// Reloads the dashboard on every activation and sets toolbar icons so only the add-visit
        /// icon is shown.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.Title = Strings["Visit"];
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = true;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
            MasterViewModel.Instance.IsTruckIconSearchAreaShown = false;
            // Page 0 with no status filter.
            GetData(0, null);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
        }

        /// <summary>
        /// The shared JumpFromReceivedReport flag is set before each navigation. Only the
        /// received-report path sets it to true, so the target screen reads a fresh value every
        /// time.
        /// </summary>
        private void OnSeeMoreReportCommand()
        {
            DataModel.JumpFromReceivedReport = false;
            NavigationService.Navigate<MyReportListViewModel>();
        }

        private void OnSeeMoreReceivedReportCommand()
        {
            DataModel.JumpFromReceivedReport = true;
            NavigationService.Navigate<MyReceivedReportListViewModel>();
        }

        private void OnSeeMoreVisitCommand()
        {
            DataModel.JumpFromReceivedReport = false;
            NavigationService.Navigate<VisitListViewModel>();
        }
    }
}
