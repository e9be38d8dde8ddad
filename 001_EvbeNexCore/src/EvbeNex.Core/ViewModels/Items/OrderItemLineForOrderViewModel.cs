/*
 * One line of an order being edited, wrapping an OrderItemLineModel. Its add and remove commands
 * do no work themselves. They raise OrderItemLineAddEventClicked or
 * OrderItemLineRemoveEventClicked with this item as sender, so the owning screen must subscribe to
 * act on them. The date command edits the line's requested delivery date through a popup.
 */
using System;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Popups;

namespace EvbeNex.Core.ViewModels.Items
{
    public class OrderItemLineForOrderViewModel : BaseItemViewModel
    {
        #region Properties

        private OrderItemLineModel _orderItemLineModel;
        public OrderItemLineModel OrderItemLineModel
        {
            get => _orderItemLineModel;
            set => SetProperty(ref _orderItemLineModel, value);
        }

        /// <summary>
        /// Public delegate fields rather than events. Raising one with no subscriber does nothing,
        /// because of the null-conditional invoke.
        /// </summary>
        public EventHandler OrderItemLineRemoveEventClicked;
        public EventHandler OrderItemLineAddEventClicked;

        private ICommand _requestedDeliveryDateAddedCommand;
        public ICommand RequestedDeliveryDateAddedCommand => _requestedDeliveryDateAddedCommand ??= new MvxLockedButtonCommand(OnRequestedDeliveryDateAdded);

        private ICommand _requestedDeliveryDateRemovedCommand;
        public ICommand RequestedDeliveryDateRemovedCommand => _requestedDeliveryDateRemovedCommand ??= new MvxLockedButtonCommand(OnRequestedDeliveryDateRemoved);

        private ICommand _requestDateCommand;
        public ICommand RequestDateCommand => _requestDateCommand ??= new MvxLockedButtonCommand(RequestDate);

        #endregion Properties

        #region Functions

        public OrderItemLineForOrderViewModel(OrderItemLineModel orderItemLineModel)
        {
            OrderItemLineModel = orderItemLineModel;
        }

        private void OnRequestedDeliveryDateAdded()
        {
            RaiseOrderItemLineAdding(EventArgs.Empty);
        }

        private void OnRequestedDeliveryDateRemoved()
        {
            RaiseOrderItemLineRemoving(EventArgs.Empty);
        }

        /// <summary>
        /// Opens the date popup seeded with the current requested date and awaits the chosen date.
        /// A default DateTime result, or a pick on the same day, leaves the model untouched.
        /// Otherwise the picked value, including its time part, replaces the old date.
        /// </summary>
        private async void RequestDate()
        {
            var pickedDate = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(OrderItemLineModel.RequestedDeliveryDate.Date);
            if (pickedDate == default(DateTime) || pickedDate.Date == OrderItemLineModel.RequestedDeliveryDate.Date)
            {
                return;
            }
            OrderItemLineModel.RequestedDeliveryDate = pickedDate;
        }

        private void RaiseOrderItemLineRemoving(EventArgs e)
        {
            OrderItemLineRemoveEventClicked?.Invoke(this, e);
        }

        private void RaiseOrderItemLineAdding(EventArgs e)
        {
            OrderItemLineAddEventClicked?.Invoke(this, e);
        }
        protected override void OnItemClick()
        {
        }
        #endregion Functions
    }
}
