/*
 * Presents one support request on a detail screen. Prepare receives the request, copies its rating
 * and answer text into bindable properties, then maps its status to whether the answer section
 * shows. Most display properties read the stored request on each access, so bindings see later
 * changes only after a property-changed notification. Subclasses hook in through the virtual
 * CheckShowAnswer, which Prepare reaches via CheckVisibility, and through the shared
 * SupportRequest and SupportService fields. Up to three attachments are exposed as image URLs and
 * as commands that open a full-screen image popup at the matching index.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Helpers;
    using Models;
    using System.Drawing;
    using Shared.Enums;
    using Shared.Models;
    using MvvmCross.Commands;
    using Popups;
    using Base;
    using Services.Inteface;

    /// <summary>
    /// Question details model.
    /// </summary>
    public class QuestionDetailsBaseModel : ChildDetailViewModel<SupportRequest>
    {
        /// <summary>
        /// Kept for subclasses; the user view model sends rating updates through it.
        /// </summary>
        protected ISupportService SupportService;
        /// <summary>
        /// Assigned in Prepare; most getters below dereference it without a null check, so they
        /// must not be read before Prepare runs.
        /// </summary>
        protected SupportRequest SupportRequest;

        private Color _statusColor;
        private int _answerVotedValue;
        private bool _isShowAnswer;
        private string _answerContent;

        /// <summary>
        /// Sets the master title and builds the three image commands, one per attachment slot, each
        /// bound to a fixed index.
        /// </summary>
        public QuestionDetailsBaseModel(ISupportService supportService)
        {
            SupportService = supportService;
            MasterViewModel.Instance.UpdateTitle("Detail", true);

            Image1ClickCommand = new MvxCommand(OnImage1ClickCommand);
            Image2ClickCommand = new MvxCommand(OnImage2ClickCommand);
            Image3ClickCommand = new MvxCommand(OnImage3ClickCommand);

        }

        /// <summary>
        /// New and Received hide the answer and Answered shows it; any other status throws
        /// NotSupportedException, which also ends Prepare.
        /// </summary>
        protected void CheckVisibility()
        {
            switch (SupportRequest.Status)
            {
                case SupportStatus.New:
                    CheckShowAnswer(false);
                    break;
                case SupportStatus.Received:
                    CheckShowAnswer(false);
                    break;
                case SupportStatus.Answered:
                    CheckShowAnswer(true);
                    break;
                default:
                    throw new NotSupportedException("Unsupported status: " + SupportRequest.Status);
            }
        }

        /// <summary>
        /// Virtual so derived models can toggle further controls from the same decision; overrides
        /// should call this base to keep IsShowAnswer in step.
        /// </summary>
        protected virtual void CheckShowAnswer(bool shouldShowAnswer)
        {
            IsShowAnswer = shouldShowAnswer;
        }

        #region Normal Properties

        /// <summary>
        /// Falls back to the localized None text when the request has no product name.
        /// </summary>
        public string Product => Strings["Product"] + ": " + (string.IsNullOrEmpty(SupportRequest.ProductName) ? Strings["None"] : SupportRequest.ProductName);
        public string Attach => Strings["Attach"].ToUpper();
        public string Feedback => Strings["Feedback"].ToUpper();
        public string Received => Strings["Received"];
        public string Answer => Strings["Answer"];
        public string AnswerVoted => Strings["FilterAnswerQuality"].ToUpper();
        public string AnswerTitle => Strings["AnswerTitle"];
        public string Content => SupportRequest?.Content;
        /// <summary>
        /// Formats as day/month/year, a tab and a space, then 24-hour time; the received and
        /// answered times use the same pattern.
        /// </summary>
        public string UpdatedTime => SupportRequest?.CreatedTime.ToString("dd/MM/yyyy\t HH:mm");
        public string StatusText
        {
            get
            {
                // New reads as New for a SubAdmin and as Sent for other roles; every status other
                // than New and Received is shown as answered.
                switch (SupportRequest.Status)
                {
                    case SupportStatus.New:
                        return DataModel.CurrentUser.Role == UserRole.SubAdmin ? Strings["New"] : Strings["Sent"];
                    case SupportStatus.Received:
                        return Strings["FilterReceived"];
                    default:
                        return Strings["FilterAnswered"];
                }
            }
        }

        public SupportStatus Status => SupportRequest.Status;

        #region Image paths

        private void InitImagePaths()
        {
        }
        #endregion


        public Color StatusColor
        {
            get
            {
                // The color is recomputed from status on each read, so a value stored by the
                // setter lasts only until the next get; New is red for a SubAdmin and dark gray
                // otherwise.
                switch (SupportRequest.Status)
                {
                    case SupportStatus.New:
                        _statusColor = DataModel.CurrentUser.Role == UserRole.SubAdmin
                                            ? ColorHelper.Red
                                            : ColorHelper.DarkGray; break;
                    case SupportStatus.Received:
                        _statusColor = ColorHelper.Orange; break;
                    default:
                        _statusColor = ColorHelper.MainBlue; break;
                }

                return _statusColor;
            }

            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        /// <summary>
        /// Gets the attachments of the request.
        /// </summary>
        /// <value>The list of attachments.</value>
        public ICollection<RequestAttachment> AttachedImagePath
        {
            get { return SupportRequest?.RequestAttachments; }
        }

        public string ImagePath1
        {
            get
            {
                // A null list makes the lifted comparison false, so the path is null both for a
                // missing list and for too few attachments; with two attachments, ImagePath1 and
                // ImagePath2 have values and ImagePath3 is null.
                if (!(SupportRequest.RequestAttachments?.Count > 0))
                    return null;
                // The attachment's stored path is appended to a fixed base address to form the
                // image URL.
                return "https://cms.example/" + SupportRequest.RequestAttachments.ElementAt(0)?.Path;
            }
        }

        public string ImagePath2
        {
            get
            {
                if (!(SupportRequest.RequestAttachments?.Count > 1))
                    return null;
                return "https://cms.example/" + SupportRequest.RequestAttachments.ElementAt(1)?.Path;
            }
        }

        public string ImagePath3
        {
            get
            {
                if (!(SupportRequest.RequestAttachments?.Count > 2))
                    return null;
                return "https://cms.example/" + SupportRequest.RequestAttachments.ElementAt(2)?.Path;
            }
        }

        public string ReceivedTimeValue
        {
            get
            {
                // A New request has not been received yet, so a placeholder text replaces the
                // timestamp.
                return SupportRequest.Status == SupportStatus.New
                    ? Strings["NotReceived"]
                    : SupportRequest.ReceivedTime.ToString("dd/MM/yyyy\t HH:mm");
            }
        }

        public string AnsweredTimeValue
        {
            get
            {
                // Only an Answered request shows its answer time; New and Received show a
                // placeholder.
                return SupportRequest.Status != SupportStatus.Answered
                    ? Strings["NotAnswered"]
                    : SupportRequest.AnsweredTime.ToString("dd/MM/yyyy\t HH:mm");
            }
        }

        public int RatingValue
        {
            get => _answerVotedValue; set
            {
                _answerVotedValue = value;
                RaisePropertyChanged(() => RatingValue);
            }
        }

        public bool IsShowAnswer
        {
            get => _isShowAnswer; set
            {
                _isShowAnswer = value;
                RaisePropertyChanged("IsShowAnswer");
            }
        }

        public string AnswerContent
        {
            get => _answerContent;
            set
            {
                SetProperty(ref _answerContent, value);
            }
        }
        #endregion

        #region Commands

        public MvxCommand Image1ClickCommand { get; private set; }
        public MvxCommand Image2ClickCommand { get; private set; }
        public MvxCommand Image3ClickCommand { get; private set; }

        /// <summary>
        ///  Init commands.
        /// </summary>
        private void InitCommand()
        {
            Image1ClickCommand = new MvxCommand(OnImage1ClickCommand);
            Image2ClickCommand = new MvxCommand(OnImage2ClickCommand);
            Image3ClickCommand = new MvxCommand(OnImage3ClickCommand);
        }

        /// <summary>
        /// The image commands pass zero-based indexes 0, 1 and 2, matching ImagePath1 to
        /// ImagePath3.
        /// </summary>
        private void OnImage1ClickCommand()
        {
            OnDetailImageClicked(0);
        }

        private void OnImage2ClickCommand()
        {
            OnDetailImageClicked(1);
        }

        private void OnImage3ClickCommand()
        {
            OnDetailImageClicked(2);
        }

        /// <summary>
        /// Raise when a image is click.
        /// </summary>
        private void OnDetailImageClicked(int position)
        {
            // Hides the title bar before the full-screen popup opens.
            MasterViewModel.Instance.IsTitleBarHidden = true;
            // Every attachment, not only the first three, is copied into the popup's list, and
            // position selects which one it starts on.
            var images = SupportRequest.RequestAttachments.Select(k => new Attachment
            {
                Id = k.Id,
                Path = k.Path
            }).ToList();
            NavigationService.Navigate<PopupImageViewModel, FullImageParameter>(new FullImageParameter(images, position));
        }

        #endregion

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// The request is stored first because RatingValue, AnswerContent and CheckVisibility all
        /// read it, and CheckVisibility runs last so the visibility flags follow the loaded status.
        /// </summary>
        public override void Prepare(SupportRequest request)
        {
            SupportRequest = request;
            RatingValue = SupportRequest.Rating;
            if (SupportRequest != null)
            {
                AnswerContent = SupportRequest.AnswerContent;
                InitImagePaths();
            }

            CheckVisibility();
        }
    }
}
