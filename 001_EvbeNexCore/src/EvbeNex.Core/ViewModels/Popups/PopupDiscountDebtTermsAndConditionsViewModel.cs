/*
 * Shows the latest discount-debt terms and, on OK, records their acceptance for the promotion and
 * opens its detail screen. Prepare keeps the promotion item and starts loading the terms without
 * waiting, and Title and Content fill in once the terms arrive. If no terms are loaded, OK only
 * runs the base OK handling. Once the server accepts, the promotion and the item are both marked
 * accepted, the base OK handling runs, and PromotionDetailViewModel is opened.
 */
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Terms and conditions of a discount-debt file: OK accepts them and opens the file
    /// </summary>
    public class PopupDiscountDebtTermsAndConditionsViewModel : PopupViewModel<PromotionItemViewModel>
    {
        private readonly IPromotionService _promotionService;
        private PromotionItemViewModel _promotionItem;
        /// <summary>
        /// Stays null until loading succeeds. OK checks it to decide whether an acceptance can be
        /// sent at all.
        /// </summary>
        private DiscountDeptTaCs _termsAndConditions;
        private string _title;
        private string _content;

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

        public PopupDiscountDebtTermsAndConditionsViewModel(IPromotionService promotionService)
        {
            _promotionService = promotionService;
        }

        public override void Prepare(PromotionItemViewModel parameter)
        {
            _promotionItem = parameter;
            LoadTermsAndConditions();
        }

        /// <summary>
        /// Runs without being awaited from Prepare. A null result shows the server message and
        /// leaves Title and Content unset.
        /// </summary>
        private async void LoadTermsAndConditions()
        {
            ChildMasterViewModel.ShowIndicator();
            _termsAndConditions = await _promotionService.GetLatestDiscountDeptTaCs();
            ChildMasterViewModel.HideIndicator();

            if (_termsAndConditions == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                return;
            }

            Title = _termsAndConditions.Title?.ToUpper();
            Content = _termsAndConditions.Content;
        }

        protected override async void OnOkClickHandler()
        {
            if (_termsAndConditions == null)
            {
                base.OnOkClickHandler();
                return;
            }

            ChildMasterViewModel.ShowIndicator();
            // Sends the Id of the terms that were loaded, so the acceptance refers to that exact
            // version.
            var isAccepted = await _promotionService.UpdateCustomerFileStatus(_promotionItem.Promotion.Id, _termsAndConditions.Id);
            ChildMasterViewModel.HideIndicator();

            // On failure nothing is marked accepted and no navigation happens.
            if (!isAccepted)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                return;
            }

            // Both the promotion model and the item view model get the flag, together with the Id
            // of the accepted terms.
            _promotionItem.Promotion.IsTermsAccepted = true;
            _promotionItem.Promotion.TermIdAccepted = _termsAndConditions.Id;
            _promotionItem.IsTermsAccepted = true;

            // The base OK handling runs before the navigation is awaited.
            base.OnOkClickHandler();
            await NavigationService.Navigate<PromotionDetailViewModel, Promotion>(_promotionItem.Promotion);
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
