/*
 * Popup that lists the user's delivery addresses, preselects the one passed in, and lets the user
 * add or remove addresses through IShippingAddressService. Prepare starts the load without
 * awaiting it, so AddressItemViewModels stays null until the service answers; every later use of
 * the list is null-conditional for that reason. Adding and removing change the list only after the
 * server call succeeds; otherwise a "ServerFailed" message is shown. OK returns the address of the
 * first selected item.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to choose, add or remove the user's delivery addresses; returns the chosen address, null on cancel
    /// </summary>
    public class PopupSelectDeliveryAddressViewModel : PopupViewModel<DeliveryAddress, DeliveryAddress>
    {
        private readonly IShippingAddressService _shippingAddressService;
        private ObservableCollection<AddressItemViewModel> _addressItemViewModels;
        private string _newAddressText;
        private ICommand _addAddressCommand;

        public string PopupTitle => Strings["DeliveryAddress"].ToUpper();

        public ObservableCollection<AddressItemViewModel> AddressItemViewModels
        {
            get => _addressItemViewModels;
            set => SetProperty(ref _addressItemViewModels, value);
        }

        public string NewAddressText
        {
            get => _newAddressText;
            set => SetProperty(ref _newAddressText, value);
        }

        /// <summary>
        /// The command is created once. MvxLockedButtonCommand ignores taps while the async add is
        /// still running, so a double tap cannot send the same address twice.
        /// </summary>
        public ICommand AddAddressCommand => _addAddressCommand ?? (_addAddressCommand = new MvxLockedButtonCommand(OnAddAddressCommand));

        public PopupSelectDeliveryAddressViewModel(IShippingAddressService shippingAddressService)
        {
            _shippingAddressService = shippingAddressService;
        }

        public override void Prepare(DeliveryAddress selectedAddress)
        {
            LoadAddresses(selectedAddress);
        }

        private async void LoadAddresses(DeliveryAddress selectedAddress)
        {
            ChildMasterViewModel.ShowIndicator();
            var addresses = await _shippingAddressService.GetShippingAddresses();
            ChildMasterViewModel.HideIndicator();

            // A null answer gives an empty list. An item is preselected when its Id equals the
            // passed address's Id; with a null parameter, no item is preselected.
            AddressItemViewModels = new ObservableCollection<AddressItemViewModel>(
                (addresses ?? Enumerable.Empty<DeliveryAddress>()).Select(a => CreateItem(a, a.Id == selectedAddress?.Id)));
        }

        private AddressItemViewModel CreateItem(DeliveryAddress address, bool isSelected)
        {
            // Each item gets RemoveAddress as its remove callback. The third argument is passed as
            // null.
            return new AddressItemViewModel(address, RemoveAddress, null, isSelected);
        }

        private async void OnAddAddressCommand()
        {
            // Null or whitespace-only input is ignored without a message. The trimmed text is both
            // the one length-checked and the one sent.
            var address = NewAddressText?.Trim();
            if (string.IsNullOrEmpty(address))
                return;

            if (address.Length > ConstVariables.MaxOrderAddressLength)
            {
                ChildMasterViewModel.ShowMessage(Strings["AddressLengthError"]);
                return;
            }

            ChildMasterViewModel.ShowIndicator();
            var deliveryAddress = await _shippingAddressService.AddAddress(address);
            ChildMasterViewModel.HideIndicator();

            // A null result means the add failed. NewAddressText is kept so the user can retry.
            if (deliveryAddress == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                return;
            }

            NewAddressText = string.Empty;
            // If the first load has not finished, the list is still null and the new address is
            // not shown. The new item is created as selected.
            AddressItemViewModels?.Add(CreateItem(deliveryAddress, true));
        }

        private async void RemoveAddress(DeliveryAddress address)
        {
            ChildMasterViewModel.ShowIndicator();
            var isRemoved = await _shippingAddressService.RemoveAddress(address.Id);
            ChildMasterViewModel.HideIndicator();

            if (!isRemoved)
            {
                ChildMasterViewModel.ShowMessage(Strings["ServerFailed"]);
                return;
            }

            // The item to drop is the one holding this address, found only after the server
            // confirmed the removal.
            var item = AddressItemViewModels?.FirstOrDefault(i => i.DeliveryAddress == address);
            if (item != null)
            {
                AddressItemViewModels.Remove(item);
            }
        }

        protected override void OnOkClickHandler()
        {
            // The result is null when no item is selected or the list never loaded.
            SetResult(AddressItemViewModels?.FirstOrDefault(i => i.IsSelected)?.DeliveryAddress);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
