/*
 * Single-choice row carrying a CustomerCodeType value; the name, value and selection are handled
 * by the generic base.
 */
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class CustomerCodeTypeItemViewModel : SingleChoiceItemViewModel<CustomerCodeType>
    {
        public CustomerCodeTypeItemViewModel(string name, CustomerCodeType customerType, bool isSelected = false) : base(name, customerType, isSelected) { }
    }
}
