/*
 * Holds a sales staff member's order filter and tells listeners when its conditions change. The
 * six condition properties set their values through SetProperty, which raises PropertyChanged only
 * for a real change. Page and FilterAmount are plain auto-properties and raise nothing. Reset puts
 * all eight properties back to their starting values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class SalesStaffOrdersFilter : INotifyPropertyChanged
    {
        private DateTime _fromDate;
        private DateTime _toDate;
        private string _customerCode;
        /// <summary>
        /// Starts at All rather than at the enum's 0 member, and Reset restores All; _orderStatus
        /// does the same, skipping None.
        /// </summary>
        private ManagedCustomerCodeType _customerType = ManagedCustomerCodeType.All;
        private OrderStatus _orderStatus = OrderStatus.All;
        private bool _onlyNotMeetQuantityOrders;

        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember(Name = "FromDate")]
        public DateTime FromDate
        {
            get => _fromDate;
            set => SetProperty(ref _fromDate, value);
        }

        [DataMember(Name = "ToDate")]
        public DateTime ToDate
        {
            get => _toDate;
            set => SetProperty(ref _toDate, value);
        }

        [DataMember(Name = "CustomerCode")]
        public string CustomerCode
        {
            get => _customerCode;
            set => SetProperty(ref _customerCode, value);
        }

        [DataMember(Name = "CustomerType")]
        public ManagedCustomerCodeType CustomerType
        {
            get => _customerType;
            set => SetProperty(ref _customerType, value);
        }

        [DataMember(Name = "OrderStatus")]
        public OrderStatus OrderStatus
        {
            get => _orderStatus;
            set => SetProperty(ref _orderStatus, value);
        }

        [DataMember(Name = "OnlyNotMeetQuantityOrders")]
        public bool OnlyNotMeetQuantityOrders
        {
            get => _onlyNotMeetQuantityOrders;
            set => SetProperty(ref _onlyNotMeetQuantityOrders, value);
        }

        [DataMember(Name = "Page")]
        public int Page { get; set; }

        /// <summary>
        /// Number of applied conditions, shown on the filter icon; not sent to the server.
        /// </summary>
        public int FilterAmount { get; set; }

        public void Reset()
        {
            // Each assignment goes through a property setter, so PropertyChanged fires only for
            // conditions not already at their starting value; resetting a filter that is already
            // reset raises nothing.
            FromDate = default(DateTime);
            ToDate = default(DateTime);
            CustomerCode = null;
            CustomerType = ManagedCustomerCodeType.All;
            OrderStatus = OrderStatus.All;
            OnlyNotMeetQuantityOrders = false;
            Page = 0;
            FilterAmount = 0;
        }

        private void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Equals(object, object) accepts null and compares boxed value types, so setting
            // CustomerCode to null twice raises at most one event.
            if (Equals(field, value))
            {
                return;
            }

            field = value;
            // CallerMemberName supplies the calling property's name, so for example the FromDate
            // setter reports "FromDate".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
