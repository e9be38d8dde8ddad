/*
 * Turns order data into what the view models display: a localized status text, a status color, a
 * localized text for a managed customer code type, and the customer code to preselect.
 * GetOrderStatusText and GetManagedCustomerCodeTypeText build a key and look it up in
 * I18N.Current. GetOrderStatusColor maps groups of statuses to a few ColorHelper colors.
 * GetLatestSelectedCustomerCode works only on its arguments and keeps no state between calls.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using I18NPortable;

namespace EvbeNex.Core.Helpers
{
    /// <summary>
    /// Texts and colors of orders for the view models (the date rules are in EvbeNex.Shared.Helpers.OrderHelper)
    /// </summary>
    public static class OrderHelper
    {
        private const string OrderStatusKeyPrefix = "OrderStatus";

        public static string GetOrderStatusText(OrderStatus orderStatus)
        {
            // Every status except All is looked up under "OrderStatus" plus the enum name, so
            // Completed reads the key "OrderStatusCompleted". All uses the shared "All" key.
            return orderStatus == OrderStatus.All
                ? I18N.Current["All"]
                : I18N.Current[OrderStatusKeyPrefix + orderStatus];
        }

        public static Color GetOrderStatusColor(OrderStatus orderStatus)
        {
            // All, and any status not listed below, falls to the default and gets DarkGray.
            switch (orderStatus)
            {
                case OrderStatus.Saved:
                case OrderStatus.Sent:
                case OrderStatus.Updated:
                case OrderStatus.Pending:
                case OrderStatus.WaitingForResponse:
                    return ColorHelper.Orange;

                case OrderStatus.Confirmed:
                case OrderStatus.Deposit:
                case OrderStatus.Processing:
                case OrderStatus.InProcess:
                case OrderStatus.Partial:
                    return ColorHelper.MainBlue;

                case OrderStatus.Completed:
                    return ColorHelper.Green;

                case OrderStatus.Cancelled:
                case OrderStatus.Rejected:
                    return ColorHelper.Red;

                default:
                    return ColorHelper.DarkGray;
            }
        }

        public static string GetManagedCustomerCodeTypeText(ManagedCustomerCodeType customerCodeType)
        {
            // The text's key is whatever EnumHelper.GetDisplayValue returns for the value.
            return I18N.Current[EnumHelper.GetDisplayValue(customerCodeType)];
        }

        /// <summary>
        /// The customer code to order for without asking: the only one the user has, or the one chosen last time if the user still has it
        /// </summary>
        public static BaseCustomerCodeDto GetLatestSelectedCustomerCode(BaseCustomerCodeDto latestSelectedCustomerCode, List<BaseCustomerCodeDto> customerCodes)
        {
            // Null and empty lists give null, so the caller has to ask the user or show nothing.
            if (customerCodes == null || customerCodes.Count == 0)
            {
                return null;
            }

            if (customerCodes.Count == 1)
            {
                // With a single code, that code is returned even when latestSelectedCustomerCode
                // is null or has another Id.
                return customerCodes[0];
            }

            // Matching is by Id, and the list's own instance is returned. With [A, B] and a latest
            // whose Id is B's, the B from the list comes back; an Id no longer in the list gives
            // null.
            return latestSelectedCustomerCode == null
                ? null
                : customerCodes.FirstOrDefault(c => c.Id == latestSelectedCustomerCode.Id);
        }
    }
}
