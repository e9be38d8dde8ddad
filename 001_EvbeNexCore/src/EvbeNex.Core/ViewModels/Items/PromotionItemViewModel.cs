/*
 * Turns a Promotion into bindable row values: title, formatted creation time, full image address,
 * read and terms-accepted flags, and whether attachments exist. The constructor copies these once.
 * The second partial part holds the properties, each set through SetProperty so that bound views
 * are notified of changes. A tap sends an unaccepted discount-debt promotion to a terms popup and
 * opens the detail screen for every other one.
 */
using System.Linq;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Item for notification/promotion
    /// </summary>
    public partial class PromotionItemViewModel : BaseItemViewModel
    {
        public readonly Promotion Promotion;

        public PromotionItemViewModel(Promotion promotion)
        {
            this.Promotion = promotion;
            
            // With a null promotion, every display property keeps its default value.
            if (Promotion == null)
                return;

            this.ItemTitle = Promotion.Title;
            // The format gives two-digit day, month and four-digit year, then 24-hour hours and
            // minutes.
            this.ItemDateTime = Promotion.CreatedTime.ToString("dd/MM/yyyy HH:mm");
            // ImagePath stays null when the promotion has no image path, so no bare base address
            // is shown.
            if (!string.IsNullOrEmpty(Promotion.ImagePath))
            {
                this.ImagePath = $"https://cms.portal.example/{Promotion.ImagePath}";
            }
            this.IsRead = promotion.IsRead;
            this.IsTermsAccepted = promotion.IsTermsAccepted;
            // HasAttachment stays false when the attachment list is null or empty.
            if (Promotion.AttachmentFiles != null)
            {
                this.HasAttachment = (Promotion.AttachmentFiles.Any());
            }
        }

        protected override void OnItemClick()
        {
            // The popup receives this item itself rather than the bare promotion, so it has access
            // to the row's bindable state.
            if (!IsTermsAccepted && Promotion.PromotionType == PromotionType.DISCOUNT_DEBT)
            {
                 NavigationService.Navigate<PopupDiscountDebtTermsAndConditionsViewModel, PromotionItemViewModel>(this);
                 return;
            }
            
            this.NavigationService.Navigate<PromotionDetailViewModel, Promotion>(Promotion);
        }
    }
    public partial class PromotionItemViewModel
    {
        private bool _hasAttachment;
        public bool HasAttachment
        {
            get => _hasAttachment;
            set => SetProperty(ref _hasAttachment, value);
        }

        private string _itemTitle;
        public string ItemTitle
        {
            get => _itemTitle;
            set => this.SetProperty(ref _itemTitle, value);
        }

        private string _itemDateTime;
        public string ItemDateTime
        {
            get => _itemDateTime;
            set => this.SetProperty(ref _itemDateTime, value);
        }

        private string _imagePath;
        public string ImagePath
        {
            get => _imagePath;
            set => this.SetProperty(ref _imagePath, value);
        }
        
        private bool _isRead;

        public bool IsRead
        {
            get { return _isRead; }
            set { this.SetProperty(ref _isRead, value); }
        }
        
        private bool _isTermsAccepted;
        public bool IsTermsAccepted
        {
            get => _isTermsAccepted;
            set => this.SetProperty(ref _isTermsAccepted, value);
        }
    }
}
