/*
 * Row for one order-update notification. The constructor copies the item's fields into bindable
 * properties. It also subscribes to the shared unread count, so a read-all, reported as 0, marks
 * the row read. A click navigates by notification type to order detail, to a sales order screen
 * picked by user role, or to the news screen. It then asks the notification service to mark this
 * update read, and on success lowers the shared unread count by one. UnRegisterEvent removes the
 * subscription.
 */
using System;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Core.ViewModels.Orders.SalesOrders.Customer;
using EvbeNex.Core.ViewModels.Orders.SalesOrders.SalesStaff;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    public class OrderUpdatesNotificationItemViewModel : BaseProCustomerItemViewModel
    {
        #region variables

        private readonly INotificationService _notificationService;
        private OrderUpdateNotificationType _orderUpdateNotificationType;
        private Guid _id;
        private string _title;
        private string _content;
        private string _dateCreated;
        private bool _isRead;
        private string _targetString;
        #endregion

        #region constructors

        public OrderUpdatesNotificationItemViewModel(INotificationService notificationService,
            OrderUpdateNotificationItem orderUpdate)
        {
            // Assigned before InitData, though only OnItemClick uses it.
            _notificationService = notificationService;
            InitData(orderUpdate);
        }

        #endregion

        #region properties

        /// <summary>
        /// Order Update Notifiaction item
        /// </summary>
        public OrderUpdateNotificationItem OrderUpdate { get; set; }

        /// <summary>
        /// OrderUpdateNotificationType = OrderUpdateType
        /// </summary>
        public OrderUpdateNotificationType OrderUpdateNotificationType
        {
            get => _orderUpdateNotificationType;
            set => SetProperty(ref _orderUpdateNotificationType, value);
        }

        /// <summary>
        /// Id of the update
        /// </summary>
        public Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        /// <summary>
        /// Title of the update (Order statuses, quote, new quote products)
        /// </summary>
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Details of the update ("Your order is in Progress", Your Quote has been updated, New quote product "Chicken Mix")
        /// </summary>
        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        /// <summary>
        /// Date created for update
        /// </summary>
        public string DateCreated
        {
            get => _dateCreated;
            set => SetProperty(ref _dateCreated, value);
        }


        /// <summary>
        /// Is read
        /// </summary>
        public bool IsRead
        {
            get => _isRead;
            set => SetProperty(ref _isRead, value);
        }

        #endregion

        #region methods

        private void InitData(OrderUpdateNotificationItem orderUpdate)
        {
            OrderUpdate = orderUpdate;
            Id = orderUpdate.Id;
            OrderUpdateNotificationType = orderUpdate.OrderUpdatesNotificationType;
            Title = orderUpdate.Title;
            Content = orderUpdate.Content;
            // In this custom format "/" is replaced by the current culture's date separator. The
            // escaped tab followed by a space separates the date from the 24-hour time.
            DateCreated = orderUpdate.CreatedDate.ToString("dd/MM/yyyy\t HH:mm");
            IsRead = orderUpdate.IsRead;
            _targetString = orderUpdate.TargetString; //the order id of the order or the id of the quote
            // Each row subscribes here. Until UnRegisterEvent runs, the data model's event keeps a
            // reference to the row.
            DataModel.UnreadOrderNotificationAmountChanged += OnUnreadOrderNotificationAmountChanged;
        }
        private void OnUnreadOrderNotificationAmountChanged(object sender, int e)
        {
            // Other amounts are ignored, and IsRead is never set back to false here.
            if (e == 0)
                IsRead = true; //  "Mark All As Read" is clicked, the item are updated with the status "Read"
        }

        #endregion

        #region overrided methods

        protected override async void OnItemClick()
        {
            switch (OrderUpdateNotificationType)
            {
                case OrderUpdateNotificationType.NewQuoteProduct:
                case OrderUpdateNotificationType.QuoteUpdate:
                case OrderUpdateNotificationType.OrderNew:
                case OrderUpdateNotificationType.OrderProgress:
                case OrderUpdateNotificationType.OrderFinal:
                case OrderUpdateNotificationType.OrderInvoiced:
                case OrderUpdateNotificationType.ProductNotAvailable:
                    // These types need _targetString to be a GUID. Guid.Parse throws
                    // FormatException for other text and ArgumentNullException for null.
                    NavigationService.Navigate<BaseOrderDetailViewModel, Guid>(Guid.Parse(_targetString));

                    break;
                case OrderUpdateNotificationType.ProposedQuantityNotAcceptableByCustomer:
                case OrderUpdateNotificationType.ProposedQuantityAcceptableByCustomer:
                case OrderUpdateNotificationType.ProposedQuantityNotAcceptableBySalesperson:
                case OrderUpdateNotificationType.ProposedQuantityAcceptableBySalesperson:
                case OrderUpdateNotificationType.OrderPallets:
                case OrderUpdateNotificationType.OrderPalletsDone:
                case OrderUpdateNotificationType.SalesOrderApprovalRequest:
                case OrderUpdateNotificationType.SalesOrderApproved:
                case OrderUpdateNotificationType.SalesOrderDeclined:
                    // A null CurrentUser does not compare equal to Customer, so it leads to the
                    // sales staff screen.
                    var checkRole = DataModel.CurrentUser?.Role == UserRole.Customer;
                    if (checkRole)
                        NavigationService.Navigate<BaseSalesOrderForCustomerViewModel, string>(_targetString);
                    else
                        NavigationService.Navigate<BaseSalesOrderForSalesStaffViewModel, string>(_targetString);
                    break;
                default:
                    // Types not listed above open the news screen.
                    NavigationService.Navigate<NewsMainViewModel>();
                    break;
            }

            // Navigation is not awaited, so marking read starts right after navigation is
            // requested. Only a true service result updates the row and decrements the shared
            // count: for example, 5 unread becomes 4.
            if (await _notificationService.MarkOneOrderUpdatesAsRead(Id))
            {
                IsRead = true;
                DataModel.UnreadOrderNotificationAmount -= 1;
            }
        }

        protected override void UnRegisterEvent()
        {
            base.UnRegisterEvent();
            // Detaches the handler that InitData subscribed.
            DataModel.UnreadOrderNotificationAmountChanged -= OnUnreadOrderNotificationAmountChanged;
        }

        #endregion
    }
}
