/*
 * Wraps one delivery address as a selectable, removable row, and keeps at most one address row
 * selected at a time. The selection goes through a static reference shared by every instance:
 * selecting a row clears the previous holder's IsSelected and stores this row. Removing a row and
 * picking a row are reported back to the owner through the callbacks passed to the constructor.
 */
using System;
using System.Windows.Input;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    public class AddressItemViewModel : BaseItemViewModel
    {

        private bool _isSelected;
        private ICommand _removeAddressClickCommand;


        private readonly Action<DeliveryAddress> _removeAddressAction;
        private readonly Action _selectAddressAction;
        /// <summary>
        /// Static, so it is shared across all address rows in the app, not per list.
        /// </summary>
        private static AddressItemViewModel _selectedViewModel;


        public string Address => DeliveryAddress.Address;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;

                RaisePropertyChanged(() => IsSelected);

                if (!value)
                    return;

                // Deselecting the previous holder runs its setter with false, which returns early,
                // so this does not recurse.
                if (_selectedViewModel != null && _selectedViewModel != this)
                    _selectedViewModel.IsSelected = false;

                _selectedViewModel = this;
            }
        }

        public ICommand RemoveAddressClickCommand => _removeAddressClickCommand ?? (_removeAddressClickCommand = new MvxCommand(RemoveAddress));

        public DeliveryAddress DeliveryAddress { get; }

        public AddressItemViewModel(DeliveryAddress deliveryAddress, Action<DeliveryAddress> removeAddressAction, Action selectAddressAction, bool isSelected)
        {
            _removeAddressAction = removeAddressAction;
            _selectAddressAction = selectAddressAction;
            DeliveryAddress = deliveryAddress;
            // Goes through the setter, so building a row with isSelected true also deselects
            // whichever row was selected before.
            IsSelected = isSelected;
        }

        protected override void OnItemClick()
        {
            IsSelected = true;
            // The selection is updated before the owner's callback runs, so the owner sees this
            // row as selected.
            _selectAddressAction?.Invoke();
        }

        private void RemoveAddress()
        {
            _removeAddressAction?.Invoke(DeliveryAddress);
        }
    }
}
