/*
 * Single-choice row carrying a BaseCustomerCodeDto; the name, value and selection are handled by
 * the generic base.
 */
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class CustomerCodeItemViewModel : SingleChoiceItemViewModel<BaseCustomerCodeDto>
    {
        public CustomerCodeItemViewModel(string name, BaseCustomerCodeDto customerCode, bool isSelected = false) : base(name, customerCode, isSelected) { }
    }
}
