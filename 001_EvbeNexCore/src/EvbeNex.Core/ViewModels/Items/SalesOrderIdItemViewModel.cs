/*
 * Shows an ERP order code and status as a row. When clicked, it opens the sales order screen that
 * matches the current user's role and passes the code as the parameter.
 */
using System.Windows.Input;
using EvbeNex.Core.Constants;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Messages;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Orders.SalesOrders.Customer;
using EvbeNex.Core.ViewModels.Orders.SalesOrders.SalesStaff;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Base;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Item for customer/sales order
    /// </summary>
    public class SalesOrderIdItemViewModel : BaseItemViewModel
    {
        public string ERPOrderCode { get; }
        public ERPOrderStatus ErpOrderStatus { get; }
        private ICommand _onItemClickCommand;
        /// <summary>
        /// The command is created on first access and reused afterwards. It wraps OnItemClick, so
        /// the same handler serves both the command binding and the base click.
        /// </summary>
        public ICommand OnItemClickCommand
            => _onItemClickCommand ??= new MvxLockedButtonCommand(OnItemClick);

        public SalesOrderIdItemViewModel(string erpOrderCode, ERPOrderStatus erpOrderStatus)
        {
            ERPOrderCode = erpOrderCode;
            ErpOrderStatus = erpOrderStatus;
        }
        
        protected override void OnItemClick()
        {
            // Only the customer role opens the customer screen. A null current user makes the
            // comparison false and falls through to the sales staff screen, as does every other
            // role.
            if (DataModel.CurrentUser?.Role == UserRole.Customer)
            {
                this.NavigationService.Navigate<BaseSalesOrderForCustomerViewModel, string>(ERPOrderCode);
            }
            else
            {      
                this.NavigationService.Navigate<BaseSalesOrderForSalesStaffViewModel, string>(ERPOrderCode);
            }
        }
    }
}
