/*
 * Wraps one RequestedDeliveryDateItem as a list row for a product's delivery dates: it shows the
 * date, the quantity as text and a weight computed from that quantity. It listens to the item's
 * own change events and re-raises the matching properties, so edits made elsewhere reach the view.
 * RemoveCommand raises Removed so the owner can take the row out, and UnRegisterEvent detaches the
 * row from the item.
 */
using System;
using System.Windows.Input;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// One requested delivery date line (date, quantity and its weight) of a product in the order popups
    /// </summary>
    public class RequestedDeliveryDateItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// Weight of one package, used with the quantity to compute Weight; it may be null and is
        /// passed on as it is.
        /// </summary>
        private readonly double? _packageWeight;
        private ICommand _removeCommand;

        public event EventHandler Removed;

        public RequestedDeliveryDateItem RequestedDeliveryDateItem { get; }

        /// <summary>
        /// A null date gives default(DateTime), that is, DateTime.MinValue.
        /// </summary>
        public DateTime RequestedDeliveryDate => RequestedDeliveryDateItem.RequestedDeliveryDate.GetValueOrDefault();

        /// <summary>
        /// Quantity as typed in the number input
        /// </summary>
        public string Quantity
        {
            get => RequestedDeliveryDateItem.Quantity.ToString();
            set
            {
                // Text that does not parse, for example "" or "abc", sets the quantity to 0,
                // because TryParse leaves 0 on failure.
                int.TryParse(value, out var quantity);
                RequestedDeliveryDateItem.Quantity = quantity;
            }
        }

        /// <summary>
        /// Weight of the quantity in the user's weight unit
        /// </summary>
        public string Weight => WeightUnitHelper.GetStockWeightValueWithSuffixAndUnit(_packageWeight, RequestedDeliveryDateItem.Quantity, DataModel.CurrentUser.WeightUnit);

        /// <summary>
        /// With no handler attached to Removed, the command does nothing.
        /// </summary>
        public ICommand RemoveCommand => _removeCommand ?? (_removeCommand = new MvxCommand(() => Removed?.Invoke(this, EventArgs.Empty)));

        public RequestedDeliveryDateItemViewModel(double? packageWeight, RequestedDeliveryDateItem requestedDeliveryDateItem)
        {
            _packageWeight = packageWeight;
            RequestedDeliveryDateItem = requestedDeliveryDateItem;
            // The item may be shared with other code, so these subscriptions stay until
            // UnRegisterEvent removes them.
            RequestedDeliveryDateItem.RequestedDeliveryDateChanged += OnRequestedDeliveryDateChanged;
            RequestedDeliveryDateItem.QuantityChanged += OnQuantityChanged;
        }

        private void OnQuantityChanged(object sender, int e)
        {
            RaisePropertyChanged(() => Quantity);
            // Weight is computed from the quantity on each read, so it is raised together with
            // Quantity.
            RaisePropertyChanged(() => Weight);
        }

        private void OnRequestedDeliveryDateChanged(object sender, DateTime? e)
        {
            RaisePropertyChanged(() => RequestedDeliveryDate);
        }

        protected override void OnItemClick()
        {
        }

        protected override void UnRegisterEvent()
        {
            base.UnRegisterEvent();
            // Detaching both handlers leaves the item free of this row after the row is discarded.
            RequestedDeliveryDateItem.RequestedDeliveryDateChanged -= OnRequestedDeliveryDateChanged;
            RequestedDeliveryDateItem.QuantityChanged -= OnQuantityChanged;
        }
    }
}
