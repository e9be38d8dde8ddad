/*
 * Presents one SalesStaffOrderDto as a list row for sales staff and compares the order's total
 * weight with the weight already covered by its sales orders. Strings are computed on each read
 * from the stored DTO and the current user's weight unit. The status decides whether the
 * covered-weight prefix appears and whether a mismatch warning is raised. Tapping the row
 * navigates to order detail by Id.
 */
using System;
using System.Drawing;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Orders.OrderLists
{
    public class SalesStaffOrderItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Assigned once in the constructor and read by every property.
        /// </summary>
        private SalesStaffOrderDto _salesStaffOrderDto;

        public SalesStaffOrderItemViewModel(SalesStaffOrderDto salesStaffOrderDto)
        {
            _salesStaffOrderDto = salesStaffOrderDto;
        }

        public string ConfirmCode => _salesStaffOrderDto.ConfirmCode;

        public string CreatedTime => _salesStaffOrderDto.CreatedTime.ToString("dd/MM/yyyy   HH:mm");

        /// <summary>
        /// The order's total weight in the user's unit, wrapped in parentheses.
        /// </summary>
        public string TotalWeightOfOrder => WeightUnitHelper.GetWeightValueWithSuffixAndUnit(_salesStaffOrderDto.TotalWeightOfOrder,
                                                                                DataModel.CurrentUser.WeightUnit,
                                                                                "(",
                                                                                ")");

        public string TotalWeightOfSalesOrdersString => GetTotalWeightOfSalesOrdersString(_salesStaffOrderDto.OrderStatus,
                                                                                          _salesStaffOrderDto.TotalWeightOfSalesOrders);

        public string CustomerCode => _salesStaffOrderDto.CustomerCode;

        public string StatusText => OrderHelper.GetOrderStatusText(_salesStaffOrderDto.OrderStatus);

        public Color StatusColor => OrderHelper.GetOrderStatusColor(_salesStaffOrderDto.OrderStatus);

        public bool IsWeightWarningShown => GetWeightWarningShown();

        protected override void OnItemClick()
        {
            NavigationService.Navigate<BaseOrderDetailViewModel, Guid>(_salesStaffOrderDto.Id);
        }

        /// <summary>
        /// Returns a prefix ending in "/". It is empty before confirmation, a literal "0/" for
        /// Cancelled, and the sales-order weight converted to the user's unit for
        /// confirmed-or-later states. Example: Completed with 120 covered gives the converted 120
        /// followed by "/".
        /// </summary>
        private string GetTotalWeightOfSalesOrdersString(OrderStatus orderStatus, double totalWeightOfSalesOrders)
        {
            switch(orderStatus)
            {
                case OrderStatus.Processing:
                case OrderStatus.WaitingForResponse:
                case OrderStatus.Pending:
                    return string.Empty;

                case OrderStatus.Cancelled:
                    return "0" + "/";

                case OrderStatus.Confirmed:
                case OrderStatus.InProcess:
                case OrderStatus.Completed: 
                    return WeightUnitHelper.GetWeightValueByWeightUnit(totalWeightOfSalesOrders, DataModel.CurrentUser.WeightUnit) + "/";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Warns only in confirmed-or-later states, and only when the two weights differ. The
        /// doubles are compared exactly, so any difference counts. Cancelled never warns even
        /// though its prefix shows 0.
        /// </summary>
        private bool GetWeightWarningShown()
        {
            switch (_salesStaffOrderDto.OrderStatus)
            {
                case OrderStatus.Cancelled:
                case OrderStatus.WaitingForResponse:
                case OrderStatus.Processing:
                case OrderStatus.Pending:
                    return false;

                case OrderStatus.Confirmed:
                case OrderStatus.InProcess:
                case OrderStatus.Completed:
                    return _salesStaffOrderDto.TotalWeightOfSalesOrders != _salesStaffOrderDto.TotalWeightOfOrder;

                default:
                    return false;
            }
        }
    }
}
