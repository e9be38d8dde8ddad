/*
 * A selectable choice row carrying an OrderStatus, with all of its behaviour coming from
 * SingleChoiceItemViewModel.
 */
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class OrderStatusItemViewModel : SingleChoiceItemViewModel<OrderStatus>
    {
        #region Functions

        public OrderStatusItemViewModel(string name, OrderStatus orderStatus, bool isSelected = false) : base(name, orderStatus, isSelected)
        {
        }

        #endregion Functions
    }
}
