/*
 * Shows one account-receivable record as a list row: ItemContent fills the localized
 * "AccountReceivableDetail" format with the customer name and code, the update time, and the
 * current and previous values, with the amounts formatted for the current user's country.
 */
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Helpers;
using EvbeNex.Core.Services;

namespace EvbeNex.Core.ViewModels.Items
{
    public class AccountReceivableItemViewModel : BaseItemViewModel
    {
        private readonly AccountReceivableDetails _accountReceivableDetail;
        #region Properties
        /// <summary>
        /// Format slots in order are name, code, time, current value, previous value; a null
        /// UpdatedTime passes null to the time slot, and a null PreviousValue is shown as the
        /// formatted price of 0.
        /// </summary>
        public string ItemContent => string.Format(Strings["AccountReceivableDetail"],
                                                    _accountReceivableDetail.CustomerName,
                                                    _accountReceivableDetail.CustomerCode,
                                                    _accountReceivableDetail.UpdatedTime?.ToString("dd/MM/yyyy   HH:mm"),
                                                    CurrencyHelper.GetPriceStringWithSuffix(_accountReceivableDetail.Value, DataModel.CurrentUser.Country),
                                                    CurrencyHelper.GetPriceStringWithSuffix(_accountReceivableDetail.PreviousValue ?? 0, DataModel.CurrentUser.Country));

        /// <summary>
        /// Same pattern as in ItemContent, with three spaces between date and time, so both read
        /// alike; this is null when UpdatedTime is null.
        /// </summary>
        public string UpdatedTime => _accountReceivableDetail.UpdatedTime?.ToString("dd/MM/yyyy   HH:mm");
        #endregion

        #region Constructors
        public AccountReceivableItemViewModel(AccountReceivableDetails accountReceivableDetail)
        {
            _accountReceivableDetail = accountReceivableDetail;
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Tapping a row does nothing.
        /// </summary>
        protected override void OnItemClick()
        {
           
        }
        #endregion
    }
}
