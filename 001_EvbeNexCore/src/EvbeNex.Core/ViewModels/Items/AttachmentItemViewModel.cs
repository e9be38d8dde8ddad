/*
 * Shows one promotion attachment by name; tapping it sets the master view model's current file URL
 * to a fixed base address followed by the attachment's Path.
 */
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class AttachmentItemViewModel : BaseItemViewModel
    {
        private string _attachmentName;
        private string _fileUrl;
        public string AttachmentName
        {
            get => _attachmentName;
            set => SetProperty(ref _attachmentName, value);
        }

        public string FileUrl
        {
            get => _fileUrl;
            set => SetProperty(ref _fileUrl, value);
        }
        protected override void OnItemClick()
        {
            // FileUrl holds the relative path copied from attachment.Path, so the base address is
            // put in front here.
            MasterViewModel.Instance.CurrentFileUrl = "https://cms.portal.example/" + FileUrl;
        }

        public AttachmentItemViewModel(PromotionAttachment attachment)
        {
            AttachmentName = attachment.AttachmentName;
            FileUrl = attachment.Path;
        }
    }
}
