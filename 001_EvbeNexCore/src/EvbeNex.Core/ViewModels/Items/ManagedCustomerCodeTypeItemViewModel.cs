/*
 * A single-choice list row carrying a managed customer code type. Its label, value and initial
 * selection are passed unchanged to the generic base.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class ManagedCustomerCodeTypeItemViewModel : SingleChoiceItemViewModel<ManagedCustomerCodeType>
    {
        public ManagedCustomerCodeTypeItemViewModel(string name, ManagedCustomerCodeType customerType, bool isSelected = false) : base(name, customerType, isSelected)
        {
        }
    }
}
