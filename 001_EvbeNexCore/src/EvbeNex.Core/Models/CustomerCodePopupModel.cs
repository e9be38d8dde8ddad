namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Models;
    using System.Collections.Generic;

    /// <summary>
    /// This class use for model to build CustomerCodePopUp
    /// </summary>
    public class CustomerCodePopupModel
    {
        public BaseCustomerCodeDto SelectedCustomerCode { get; set; }

        public IEnumerable<BaseCustomerCodeDto> CustomerCodes { get; set; }
    }
}
