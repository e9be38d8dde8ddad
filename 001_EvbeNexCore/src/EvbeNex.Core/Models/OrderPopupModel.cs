/*
 * Bundles the product codes, the number of days added for the requested delivery date, the
 * selected customer code id and an optional suggested date for the order popup. Only the selected
 * customer code id can be reassigned from outside.
 */
namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Models;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This class use for model to build OrderPopUp
    /// </summary>
    public class OrderPopupModel
    {
        public Guid SelectedCustomerCodeId { get; set; }

        public List<ProductCodeDto> ProductCodeDtos { get; private set; }

        public int AddedDaysForRDD { get; private set; }

        /// <summary>
        /// Stays null unless the caller passes a date, because the constructor argument defaults to
        /// null.
        /// </summary>
        public DateTime? SuggestedRequestedDate { get; private set; }

        public OrderPopupModel(List<ProductCodeDto> productCodeDtos, int addedDaysForRDD, Guid selectedCustomerCodeId, DateTime? suggestedRequestedDate = null)
        {
            ProductCodeDtos = productCodeDtos;
            AddedDaysForRDD = addedDaysForRDD;
            SelectedCustomerCodeId = selectedCustomerCodeId;
            SuggestedRequestedDate = suggestedRequestedDate;
        }
    }
}
