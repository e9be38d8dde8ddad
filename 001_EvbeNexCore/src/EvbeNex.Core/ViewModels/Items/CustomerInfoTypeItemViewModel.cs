/*
 * Single-choice row carrying a CustomerInfoType; unlike its siblings, isSelected has no default
 * and must be passed.
 */
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class CustomerInfoTypeItemViewModel : SingleChoiceItemViewModel<CustomerInfoType>
    {
        public CustomerInfoTypeItemViewModel(string name, CustomerInfoType customerInfoType, bool isSelected) : base(name, customerInfoType, isSelected) { }
    }
}
