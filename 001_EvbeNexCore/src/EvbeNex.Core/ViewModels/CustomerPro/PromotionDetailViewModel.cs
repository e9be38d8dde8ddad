/*
 * Shows one business-info notification, a promotion or a customer file. Prepare first shows the
 * Promotion it is given, then LoadPromotion fetches the full record from the endpoint its type
 * selects and shows that over it. If the notification is unread, it is marked read on the server
 * and the shared unread count is lowered. ConfirmReceivedFileCommand reports receipt of the file
 * and hides its button. _promotion always holds the promotion shown last, which the confirm step
 * and the read flag use.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.CustomerPro
{
    /// <summary>
    /// Detail of a business-info notification (promotion or customer file): marks it read and confirms a received file
    /// </summary>
    public class PromotionDetailViewModel : ChildDetailViewModel<Promotion>
    {
        #region variables

        private readonly IPromotionService _promotionService;
        private Promotion _promotion;
        private string _title;
        private string _content;
        private string _createdTime;
        private string _imagePath;
        private bool _isConfirmShown;
        private ObservableCollection<AttachFileItemViewModel> _attachFileItemViewModels;
        private ICommand _confirmReceivedFileCommand;

        #endregion

        #region properties

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        public string CreatedTime
        {
            get => _createdTime;
            set => SetProperty(ref _createdTime, value);
        }

        public string ImagePath
        {
            get => _imagePath;
            set => SetProperty(ref _imagePath, value);
        }

        public ObservableCollection<AttachFileItemViewModel> AttachFileItemViewModels
        {
            get => _attachFileItemViewModels;
            set => SetProperty(ref _attachFileItemViewModels, value);
        }

        /// <summary>
        /// HasAttachment is computed and has no setter, so ShowPromotion raises its change by hand
        /// after it replaces the collection.
        /// </summary>
        public bool HasAttachment => AttachFileItemViewModels != null && AttachFileItemViewModels.Any();

        /// <summary>
        /// Shown while the file asks for a confirmation of receipt that is not given yet
        /// </summary>
        public bool IsConfirmShown
        {
            get => _isConfirmShown;
            set => SetProperty(ref _isConfirmShown, value);
        }

        public string ConfirmReceivedFileLabel => Strings["ConfirmReceivedFile"];

        public ICommand ConfirmReceivedFileCommand => _confirmReceivedFileCommand ??
            (_confirmReceivedFileCommand = new MvxLockedButtonCommand(OnConfirmReceivedFileCommand));

        #endregion

        public PromotionDetailViewModel(IPromotionService promotionService)
        {
            _promotionService = promotionService;
        }

        public override void OnActive()
        {
            base.OnActive();
            ChildMasterViewModel.UpdateTitle("BusinessInfo");
        }

        public override void Prepare(Promotion promotion)
        {
            // The passed data is shown at once and the fetched record replaces it later;
            // LoadPromotion is async void, so Prepare returns before the fetch ends.
            ShowPromotion(promotion);
            LoadPromotion(promotion);
        }

        private void ShowPromotion(Promotion promotion)
        {
            _promotion = promotion;
            Title = promotion.Title;
            Content = promotion.Content;
            // The date is shown as day/month/year with a 24-hour time.
            CreatedTime = promotion.CreatedTime.ToString("dd/MM/yyyy HH:mm");
            // An empty or null image path gives a null ImagePath rather than a URL with nothing
            // after the base.
            ImagePath = string.IsNullOrEmpty(promotion.ImagePath) ? null : $"https://cms.portal.example/{promotion.ImagePath}";
            // A null attachment list becomes an empty collection, so HasAttachment is false rather
            // than the view reading a null collection.
            AttachFileItemViewModels = new ObservableCollection<AttachFileItemViewModel>(
                promotion.AttachmentFiles?.Select(a => new AttachFileItemViewModel(a.AttachmentName, "", a.Path, false, true))
                ?? Enumerable.Empty<AttachFileItemViewModel>());
            RaisePropertyChanged(() => HasAttachment);
            // The confirm button is shown only when a confirmation is requested and not yet given.
            IsConfirmShown = promotion.RequestConfirm && promotion.ConfirmStatus != ConfirmStatus.Confirmed;
        }

        private async void LoadPromotion(Promotion promotion)
        {
            ChildMasterViewModel.ShowIndicator();
            // DISCOUNT_DEBT notifications are customer files and are fetched from the customer
            // file endpoint; every other type uses the promotion endpoint.
            var detail = promotion.PromotionType == PromotionType.DISCOUNT_DEBT
                ? await _promotionService.GetCustomerFileById(promotion.Id)
                : await _promotionService.GetById(promotion.Id);
            ChildMasterViewModel.HideIndicator();

            // When the fetch returns null, the promotion passed to Prepare stays on screen.
            if (detail != null)
            {
                ShowPromotion(detail);
            }

            // The read state is taken from the passed promotion, not from the fetched record.
            if (promotion.IsRead)
                return;

            if (await _promotionService.UpdatePromotionStatus(DataModel.CurrentUser.ProUserId, promotion.Id))
            {
                // Both objects are flagged, because _promotion may be the fetched record, which is
                // a different object from the one the caller passed.
                promotion.IsRead = true;
                _promotion.IsRead = true;
                // The shared unread count is lowered by one but never below zero.
                if (DataModel.ProNotificationAmount > 0)
                {
                    DataModel.ProNotificationAmount -= 1;
                }
            }
        }

        private async void OnConfirmReceivedFileCommand()
        {
            ChildMasterViewModel.ShowIndicator();
            // The Id comes from _promotion, that is, the record shown last.
            var isConfirmed = await _promotionService.ConfirmReveiceFile(_promotion.Id, DataModel.CurrentUser.ProUserId);
            ChildMasterViewModel.HideIndicator();

            if (!isConfirmed)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                return;
            }

            // On failure the code above returns first, so the button stays visible and the user
            // can try again.
            _promotion.ConfirmStatus = ConfirmStatus.Confirmed;
            IsConfirmShown = false;
            ChildMasterViewModel.ShowMessage(Strings["ConfirmReceivedFileSuccess"]);
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
