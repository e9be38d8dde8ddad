/*
 * Holds a quantity and an optional requested delivery date, and raises an event only when either
 * value actually changes. GetWeight turns the quantity into a weight depending on the order type.
 */
namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Enums;
    using System;

    public class RequestedDeliveryDateItem
    {
        private int _quantity;
        private DateTime? _requestedDeliveryDate;

        public event EventHandler<int> QuantityChanged;
        public int Quantity
        {
            get => _quantity;
            set
            {
                // An equal value returns early, so QuantityChanged fires only on a real change.
                if (_quantity == value)
                {
                    return;
                }

                _quantity = value;
                RaiseQuantityChanged(value);
            }
        }

        public event EventHandler<DateTime?> RequestedDeliveryDateChanged;
        public DateTime? RequestedDeliveryDate
        {
            get => _requestedDeliveryDate;
            set
            {
                // Null is compared as default(DateTime), so switching between null and
                // DateTime.MinValue counts as no change and keeps the old stored value.
                if (value.GetValueOrDefault() == _requestedDeliveryDate.GetValueOrDefault())
                {
                    return;
                }

                _requestedDeliveryDate = value;
                RaiseRequestedDateChanged(value);
            }
        }

        /// <summary>
        /// The setters run here before any handler can be attached, so no events are observed
        /// during construction.
        /// </summary>
        public RequestedDeliveryDateItem(int quantity, DateTime? requestedDeliveryDate)
        {
            Quantity = quantity;
            RequestedDeliveryDate = requestedDeliveryDate;
        }

        public double GetWeight(OrderType orderType, double? productCodeWeight)
        {
            var itemQuantity = (double)Quantity;
            // For OrderType.Quantity the quantity is multiplied by the product weight, and a null
            // weight gives 0, so 4 units at 2.5 give 10. Any other order type returns the quantity
            // itself.
            if (orderType == OrderType.Quantity)
            {
                itemQuantity = Quantity * productCodeWeight.GetValueOrDefault();
            }
            return itemQuantity;
        }

        #region [Helper Functions]

        private void RaiseQuantityChanged(int e)
        {
            // If no handler is attached, the null-conditional invoke skips raising the event.
            QuantityChanged?.Invoke(this, e);
        }

        private void RaiseRequestedDateChanged(DateTime? e)
        {
            RequestedDeliveryDateChanged?.Invoke(this, e);
        }

        #endregion
    }
}
