/*
 * Edits an existing visit report. It loads the visit's content, attachments and next visit date,
 * and lets the user change the text, pick a new date through a popup, and add or remove
 * attachments. On submit it sends the whole Visit, including all listed attachments, to
 * UpdateReport. Prepare starts GetVisitDetail without awaiting it, so the properties fill in once
 * the load finishes. The attach commands only set the IsPressed flags; files come in through
 * AddFileCommand, and format errors are reported through AttachWrongFormatOrSizeErrorCommand.
 * DataModel.JumpFromUpdateReportVisitView is set to UpdateReport while the screen is active and
 * reset to None on back or on submit.
 */
using MvvmCross.ViewModels;
using System;
using EvbeNex.Core.ViewModels.Base;
using MvvmCross.Commands;
using EvbeNex.Shared.Models;
using EvbeNex.Core.Services.Inteface;
using MvvmCross.Navigation;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.Customs;
using Newtonsoft.Json;
using System.Windows.Input;
using System.Collections.ObjectModel;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.Models;
using System.Collections.Generic;
using MvvmCross.Plugin.File;
using System.Linq;
using EvbeNex.Core.Enums;
using System.IO;

namespace EvbeNex.Core.ViewModels.Visits
{
    public class UpdateReportViewModel : ChildDetailViewModel<Guid>
    {
        private IVisitReportService _visitReportService;
        private ICommand _selectNextVisitDateCommand;
        /// <summary>
        /// This is the date preselected in the picker. It starts at the current time and changes
        /// only when a pick is accepted; it is not set from the NextVisit loaded from the server.
        /// </summary>
        private DateTime _nextVisitDate = DateTime.Now;
        private Guid _visitId;
        private VisitResponse _visitDetail;
        private ICommand _updateCommand;
        private ICommand _attachCommand;
        private ICommand _attachPhotoCommand;
        private MvxCommand<AttachmentInfo> _addFileCommand;
        private MvxCommand _attachWrongFormatOrSizeErrorCommand;
        private ObservableCollection<AttachFileItemViewModel> _attachFileItemViewModels;
        private string _result;
        private bool _isPressedAttachFile;
        private bool _isPressedAttachPhoto;
        private DateTime? _nextVisit;
        /// <summary>
        /// Each command is created lazily on first access and then reused.
        /// </summary>
        public ICommand SelectNextVisitDateCommand { get => _selectNextVisitDateCommand ?? (_selectNextVisitDateCommand = new MvxLockedButtonCommand(OpenSelectNextVisitDateHandler)); }

        public ICommand UpdateReportCommand => _updateCommand ?? (_updateCommand = new MvxLockedButtonCommand(OnUpdateReportCommand));

        public ICommand AttachCommand => _attachCommand ?? (_attachCommand = new MvxLockedButtonCommand(OnAttachCommand));

        public ICommand AttachPhotoCommand => _attachPhotoCommand ?? (_attachPhotoCommand = new MvxLockedButtonCommand(OnAttachPhotoCommand));

        public MvxCommand<AttachmentInfo> AddFileCommand => _addFileCommand ?? (_addFileCommand =
            new MvxCommand<AttachmentInfo>(OnAddFileData));

        public MvxCommand AttachWrongFormatOrSizeErrorCommand => _attachWrongFormatOrSizeErrorCommand ?? (_attachWrongFormatOrSizeErrorCommand =
            new MvxCommand(OnAttachWrongFormat));

        /// <summary>
        /// Only the file-name part of FileName is kept as the item's name, and the content is
        /// stored as given. The six-file limit is checked in the attach commands, not here.
        /// </summary>
        private void OnAddFileData(AttachmentInfo attachmentInfo)
        {
            if (AttachFileItemViewModels == null)
            {
                AttachFileItemViewModels = new ObservableCollection<AttachFileItemViewModel>();
            }
            AttachFileItemViewModels.Add(new AttachFileItemViewModel(Path.GetFileName(attachmentInfo.FileName), attachmentInfo.Content, attachmentInfo.Path, true, false, DeleteFile));
        }

        public ObservableCollection<AttachFileItemViewModel> AttachFileItemViewModels
        {
            get { return _attachFileItemViewModels; }
            set { SetProperty(ref _attachFileItemViewModels, value); }
        }

        public string Result
        {
            get { return _result; }
            set { SetProperty(ref _result, value); }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// Setting it to true again therefore notifies bindings a second time.
        /// </summary>
        public bool IsPressedAttachFile
        {
            get => _isPressedAttachFile;
            set
            {
                _isPressedAttachFile = value;
                RaisePropertyChanged(() => IsPressedAttachFile);
            }
        }

        public bool IsPressedAttachPhoto
        {
            get => _isPressedAttachPhoto;
            set => SetProperty(ref _isPressedAttachPhoto, value);
        }

        public DateTime? NextVisit { get => _nextVisit; set => SetProperty(ref _nextVisit, value); }

        /// <summary>
        /// Removes the first item whose FileName matches, so if two items share a name only one
        /// goes. First throws if no item matches.
        /// </summary>
        private void DeleteFile(string file)
        {
            AttachFileItemViewModels.Remove(AttachFileItemViewModels.First(v => v.FileName.Equals(file)));
        }

        private async void OpenSelectNextVisitDateHandler()
        {
            // A default DateTime result is treated as no selection and leaves both date fields
            // unchanged.
            var nextVisitDate = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(_nextVisitDate);
            if (nextVisitDate != default(DateTime))
            {
                _nextVisitDate = nextVisitDate;
                NextVisit = nextVisitDate;
            }
        }

        public UpdateReportViewModel(IVisitReportService visitReportService)
        {
            _visitReportService = visitReportService;
        }

        public override void Prepare(Guid visitId)
        {
            _visitId = visitId;
            GetVisitDetail(visitId);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ChildMasterViewModel.IsBottomMenuShown = false;
        }

        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.IsBottomMenuShown = false;
            DataModel.JumpFromUpdateReportVisitView = JumpFromUpdateReportVisitView.UpdateReport;
            ChildMasterViewModel.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
            ChildMasterViewModel.Title = Strings["UpdateReport"].ToUpper();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        protected override void UnRegisterEvent()
        {
            
        }

        protected internal override void OnBackMessage(Messages.BackMessage obj)
        {
            DataModel.JumpFromUpdateReportVisitView = JumpFromUpdateReportVisitView.None;
            base.OnBackMessage(obj);
        }

        /// <summary>
        /// Fills Result, the attachment list and NextVisit from the server. If the visit is null,
        /// it only hides the indicator and leaves the fields as they were.
        /// </summary>
        private async void GetVisitDetail(Guid id)
        {
            ChildMasterViewModel.ShowIndicator();
            _visitDetail = await _visitReportService.GetVisitById(id);
            if (_visitDetail == null)
            {
                ChildMasterViewModel.HideIndicator();
                return;
            }

            Result = _visitDetail?.Content;

            if (_visitDetail?.VisitAttachments != null)
            {
                if (AttachFileItemViewModels == null)
                {
                    AttachFileItemViewModels = new ObservableCollection<AttachFileItemViewModel>();
                }
                foreach (var visitAttachment in _visitDetail.VisitAttachments)
                {
                    // Loaded attachments get an empty content string, so on update they are sent
                    // with an empty Base64String alongside their names.
                    AttachFileItemViewModels.Add(new AttachFileItemViewModel(visitAttachment.AttachmentName, "", visitAttachment.Path, true, false, DeleteFile));
                }
            }

            NextVisit = _visitDetail?.NextVisit;

            ChildMasterViewModel.HideIndicator();
        }
        /// <summary>
        /// The jump flag is reset before the call, so it stays None even if the update fails. When
        /// the attachment list was never created, VisitAttachments is sent as null. An empty Guid
        /// counts as failure and keeps the screen open.
        /// </summary>
        private async void OnUpdateReportCommand()
        {
            if (Validate())
            {
                DataModel.JumpFromUpdateReportVisitView = JumpFromUpdateReportVisitView.None;
                ChildMasterViewModel.ShowIndicator();
                var result = await _visitReportService.UpdateReport(new Visit
                {
                    Id = _visitId,
                    Content = Result,
                    NextVisit = NextVisit,
                    VisitAttachments = AttachFileItemViewModels?.Select(x => new VisitAttachment
                    {
                        AttachmentName = x.FileName,
                        Base64String = x.Content,
                    }).ToList()
                });

                ChildMasterViewModel.HideIndicator();
                if (Guid.Empty.Equals(result))
                {
                    ChildMasterViewModel.ShowMessage(Strings["UdpateReportFail"]);
                }
                else
                {
                    ChildMasterViewModel.ShowMessage(Strings["UdpateReportSuccess"]);
                    Close();
                }
            }
        }

        /// <summary>
        /// Content is required and must be shorter than 1000 characters: 999 passes and 1000 fails.
        /// A next visit date is optional. When one is set, it must fall on or after both the
        /// visit's start day and today. For example, if the start date is three days ahead, a next
        /// visit one day ahead is rejected.
        /// </summary>
        private bool Validate()
        {
            if (string.IsNullOrEmpty(Result))
            {
                MasterViewModel.Instance.ShowMessage(Strings["ContentRequired"]);
                return false;
            }
            else if (Result.Length >= 1000)
            {
                MasterViewModel.Instance.ShowMessage(Strings["ContentLength"]);
                return false;
            }
            else if (NextVisit != null)
            {
                // Dates are reduced to yyyyMMdd integers, so the time of day is ignored and a next
                // visit later today passes. If the detail never loaded, startDate is 0 and only
                // today applies.
                var startDate = _visitDetail != null ? long.Parse(_visitDetail.StartDate.ToString("yyyyMMdd")) : 0L;
                var now = long.Parse(DateTime.Now.ToString("yyyyMMdd"));
                // NextVisit is turned into text and parsed back, which relies on the current
                // culture reading its own date format.
                var nextVisit = long.Parse(DateTime.Parse(NextVisit.ToString()).ToString("yyyyMMdd"));
                if (nextVisit < Math.Max(startDate, now))
                {
                    MasterViewModel.Instance.ShowMessage(Strings["NextVisitGreaterThanNow"]);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The count includes both loaded and newly added files. At six, the message is shown and
        /// the flag is not set.
        /// </summary>
        private void OnAttachCommand()
        {
            if (AttachFileItemViewModels != null && AttachFileItemViewModels.Count >= 6)
            {
                ChildMasterViewModel.ShowMessage(Strings["MaxAttachmentFile"]);
                return;
            }
            IsPressedAttachFile = true;
        }

        private void OnAttachPhotoCommand()
        {
            if (AttachFileItemViewModels != null && AttachFileItemViewModels.Count >= 6)
            {
                ChildMasterViewModel.ShowMessage(Strings["MaxAttachmentFile"]);
                return;
            }
            IsPressedAttachPhoto = true;
            // SetProperty skips unchanged values, so this explicit raise still notifies the view
            // when the flag was already true from an earlier press.
            RaisePropertyChanged(() => IsPressedAttachPhoto);
        }

        private void OnAttachWrongFormat()
        {
            MasterViewModel.Instance.ShowMessage(Strings["ReportWrongFileError"]);
        }
    }
}
