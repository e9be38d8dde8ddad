/*
 * List row for one notification category. The constructor sets the category and fills a localized
 * title plus the latest item text for it. A click opens that category's notification screen.
 * BusinessInfo, EInvoice and AccountReceivableTransaction are the only handled categories. Any
 * other value leaves Title and Content null and makes a click do nothing.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    public class NotificationListItemViewModel : BaseProCustomerItemViewModel
    {
        #region varriables


        private NotificationListItemType _notificationListItemType;
        private string _title;
        private string _content;

        #endregion

        #region properties

        /// <summary>
        /// The type of NotificationListItem (BusinessInfo, EInvoice, AccountReceivablesTransaction) 
        /// </summary>
        public NotificationListItemType NotificationListItemType
        {
            get => _notificationListItemType;
            set => SetProperty(ref _notificationListItemType, value);
        }

        /// <summary>
        /// Title 
        /// </summary>
        public string Title
        {
            get => _title;

            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Content
        /// </summary>
        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        #endregion
		#region constructors


        public NotificationListItemViewModel(NotificationListItemType notificationListItemType,
            ProCustomerNotificationCategoriesDto proCustomerNotificationCategories)
        {
            // Must be set before InitData, which switches on the property rather than on a
            // parameter.
            NotificationListItemType = notificationListItemType;
            InitData(proCustomerNotificationCategories);
        }


        #endregion

        #region private method

        private void InitData(ProCustomerNotificationCategoriesDto proCustomerNotificationCategories)
        {
            // The categories object is read only inside a matching case, so it must be non-null
            // for the three handled types.
            switch (NotificationListItemType)
            {
                case NotificationListItemType.BusinessInfo:
                    Title = Strings["BusinessInfo"];
                    // A null or empty latest text shows the localized NoNotification string
                    // instead; the same rule applies to the other two categories.
                    Content = string.IsNullOrEmpty(proCustomerNotificationCategories.LatestBusinessInfoItemContent) ? Strings["NoNotification"] : proCustomerNotificationCategories.LatestBusinessInfoItemContent;
                    break;
                case NotificationListItemType.EInvoice:
                    Title = Strings["EInvoiceNotifications"];
                    Content = string.IsNullOrEmpty(proCustomerNotificationCategories.LatestEInvoiceItemContent)? Strings["NoNotification"] : proCustomerNotificationCategories.LatestEInvoiceItemContent;
                    break;
                case NotificationListItemType.AccountReceivableTransaction:

                    Title = Strings["AccountReceivableTransaction"];
                    Content = string.IsNullOrEmpty(proCustomerNotificationCategories.LatestAccRecTransItemContent) ? Strings["NoNotification"] : proCustomerNotificationCategories.LatestAccRecTransItemContent;
                    break;
            }
        }

        #endregion

        #region override methods

        protected override void OnItemClick()
        {
            // The navigation tasks returned here are not awaited.
            switch (NotificationListItemType)
            {
                case NotificationListItemType.BusinessInfo:
                    NavigationService.Navigate<BusinessInfoNotificationsViewModel>();
                    break;

                case NotificationListItemType.EInvoice:
                    NavigationService.Navigate<EInvoiceNotificationsViewModel>();
                    break;
                case NotificationListItemType.AccountReceivableTransaction:
                    NavigationService.Navigate<AccountReceivableNotificationsViewModel>();
                    break;
            }
        }

        #endregion
    }
 


}
