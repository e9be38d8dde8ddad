/*
 * One entry in an order's status history. OrderHelper turns the status into its label and color,
 * the update time is formatted once at construction, and tapping does nothing.
 */
using System.Drawing;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class OrderHistoryItemViewModel : BaseItemViewModel
    {
        #region Properties

        private string _updatedTime;
        private string _statusText;
        private Color _statusColor;

        public string UpdatedTime
        {
            get => _updatedTime;
            set => SetProperty(ref _updatedTime, value);
        }

        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        public Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }

        #endregion Properties

        #region Functions

        public OrderHistoryItemViewModel(OrderHistoryDto orderHistory)
        {
            StatusText = EvbeNex.Core.Helpers.OrderHelper.GetOrderStatusText(orderHistory.OrderStatus);
            StatusColor = EvbeNex.Core.Helpers.OrderHelper.GetOrderStatusColor(orderHistory.OrderStatus);
            // Day-first date, then three spaces, then the 24-hour time, the same pattern the news
            // rows use.
            UpdatedTime = orderHistory.UpdatedTime.ToString("dd/MM/yyyy   HH:mm");
        }

        protected override void OnItemClick()
        {
        }

        #endregion Functions
    }
}
