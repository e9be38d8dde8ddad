/*
 * Header row for the order-update notifications that shows the unread count and a read-all action.
 * The count comes from the shared data model and follows UnreadOrderNotificationAmountChanged.
 * Setting the count drives IsTextEnabled and RightText. Read all asks for confirmation in a
 * two-button popup and then calls the notification service. On success it resets the shared count
 * to 0. UnRegisterEvent detaches the handler.
 */
using System.Windows.Input;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    public class NotificationHeaderItemViewModel : BaseProCustomerItemViewModel
    {
        #region variables

        private readonly INotificationService _notificationService;
        private ICommand _itemClickCommand;
        private string _notificationHeader;
        private bool _isTextEnabled;
        private string _rightText;
        private int _numberOfUnreadOrderUpdates;

        #endregion

        #region command

        /// <summary>
        /// Command for readAll event click
        /// </summary>
        public ICommand ReadAllCommand => _itemClickCommand ??
                                          (_itemClickCommand = new MvxCommand(OnReadAllCommand));

        #endregion

        #region properties

        /// <summary>
        /// Notification Header
        /// </summary>
        public string NotificationHeader
        {
            get => _notificationHeader;
            set => SetProperty(ref _notificationHeader, value);
        }
        
        /// <summary>
        /// IsText enable or disable  based on NumberOfUnreadOrderUpdates
        /// </summary>
        public bool IsTextEnabled
        {
            get => _isTextEnabled;
            set => SetProperty(ref _isTextEnabled, value);
        }

        /// <summary>
        /// RightText , text at the right side
        /// </summary>
        public string RightText
        {
            get => _rightText;
            // Any assigned value becomes the argument of the localized ReadAll format.
            // NumberOfUnreadOrderUpdates passes only the count suffix: 3 gives " (3)" inserted
            // into that text, and 0 inserts an empty string.
            set => SetProperty(ref _rightText, string.Format(Strings["ReadAll"], value));
        }

        /// <summary>
        /// Number of Unread Order Update
        /// </summary>
        public int NumberOfUnreadOrderUpdates
        {
            get => _numberOfUnreadOrderUpdates;
            set
            {
                // Stored without a change notification; negative values are treated like zero.
                _numberOfUnreadOrderUpdates = value;
                if (value <= 0)
                {
                    IsTextEnabled = false;
                    RightText = "";
                }
                else
                {
                    IsTextEnabled = true;
                    RightText = " (" + (value) + ")";
                }
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// With this constructor the count stays 0 and IsTextEnabled stays false, so
        /// OnReadAllCommand returns before reaching the unassigned notification service.
        /// </summary>
        public NotificationHeaderItemViewModel(string notificationHeader)
        {
            NotificationHeader = notificationHeader;
        }

        public NotificationHeaderItemViewModel(INotificationService notificationService, string notificationHeader)
        {
            NotificationHeader = notificationHeader;

            // Reads the current amount before subscribing, so the header starts correct and then
            // follows later changes.
            NumberOfUnreadOrderUpdates = DataModel.UnreadOrderNotificationAmount;
            DataModel.UnreadOrderNotificationAmountChanged += UnreadOrderNotificationAmountChanged;

            _notificationService = notificationService;
        }
        private void UnreadOrderNotificationAmountChanged(object sender, int e)
        {
            NumberOfUnreadOrderUpdates = e; //Last read order notification amount
        }
        #endregion

        #region methods

        private async void OnReadAllCommand()
        {
            // With no unread updates the action does nothing.
            if(!IsTextEnabled) return;
            // Anything but true from the popup, or a false service result, stops before the shared
            // count changes.
            var popupContainer = new PopupContainer(string.Format(Strings["ReadAll"].ToUpper(), ""),
                Strings["PopupReadAllContent"], NumberOfPopupButton.Two);
            //nav popup to popup page

            if (!await NavigationService.Navigate<BasePopupViewModel, PopupContainer, bool>(popupContainer))
                return;
            //Call the api to mark all order notifications as read
            if (!await _notificationService.MarkAllOrderUpdatesAsRead())
                return;
            // The order-update item rows mark themselves read when
            // UnreadOrderNotificationAmountChanged reports 0.
            DataModel.UnreadOrderNotificationAmount = 0;
        }

        #endregion


        #region overrided methods

        /// <summary>
        /// Header rows do nothing when clicked; only the read-all command acts.
        /// </summary>
        protected override void OnItemClick()
        {
        }

        protected override void UnRegisterEvent()
        {
            // Detaches the handler added by the constructor that takes the notification service.
            base.UnRegisterEvent();
            DataModel.UnreadOrderNotificationAmountChanged -= UnreadOrderNotificationAmountChanged;
        }

        #endregion
    }
}
