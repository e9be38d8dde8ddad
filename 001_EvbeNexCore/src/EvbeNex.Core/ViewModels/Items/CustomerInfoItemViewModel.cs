/*
 * Single-choice row carrying a BaseCustomerInfoDto; the name, value and selection are handled by
 * the generic base.
 */
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class CustomerInfoItemViewModel : SingleChoiceItemViewModel<BaseCustomerInfoDto>
    {
        public CustomerInfoItemViewModel(string name, BaseCustomerInfoDto customerInfo, bool isSelected = false) : base(name, customerInfo, isSelected) { }
    }
}
