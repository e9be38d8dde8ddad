/*
 * Represents one bindable order line. Product identity, order type and package weight are fixed at
 * construction, while delivery date, quantity, unit price and ordinal can change. DisplayWeight
 * resolves IDataModel from the MvvmCross IoC container on every read, so a data model with a
 * current user must be registered before a view binds to it.
 */
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using EvbeNex.Core.DataModels;
using EvbeNex.Shared.Enums;
using EvbeNex.Core.Helpers;

namespace EvbeNex.Core.Models
{
    public class OrderItemLineModel : MvxNotifyPropertyChanged
    {
        private DateTime _requestedDeliveryDate;
        private int _quantity;
        private int _productCodeOrdinal;

        public Guid ProductCodeId { get; }

        public string ProductCode { get; }

        /// <summary>
        /// Unlike the other product fields, this price can be set later, but setting it raises no
        /// change notification.
        /// </summary>
        public double UnitPrice { get; set; }

        public double PackageWeight { get; }

        public OrderType OrderType { get; }

        public DateTime RequestedDeliveryDate
        {
            get => _requestedDeliveryDate;
            set => SetProperty(ref _requestedDeliveryDate, value);
        }

        /// <summary>
        /// SumWeight multiplies Quantity by PackageWeight for every OrderType, so Quantity 3 with
        /// PackageWeight 2.5 gives 7.5.
        /// </summary>
        public int Quantity
        {
            get => _quantity;
            set
            {
                // SetProperty notifies only Quantity. The two derived weights have no backing
                // fields, so they are raised here by hand, even when the value did not change.
                SetProperty(ref _quantity, value);
                RaisePropertyChanged(nameof(DisplayWeight));
                RaisePropertyChanged(nameof(SumWeight));
            }
        }

        public int ProductCodeOrdinal
        {
            get => _productCodeOrdinal;
            set => SetProperty(ref _productCodeOrdinal, value);
        }

        /// <summary>
        /// Gets weight with calculated unit from quantity, if item line is weight-based
        /// </summary>
        public double SumWeight => Quantity * PackageWeight;

        /// <summary>
        /// Gets weight value by weight unit
        /// </summary>
        public string DisplayWeight => WeightUnitHelper.GetWeightValueByWeightUnit(SumWeight, Mvx.IoCProvider.Resolve<IDataModel>().CurrentUser.WeightUnit);

        public OrderItemLineModel(int productCodeOrdinal, Guid productCodeId, string productCode, OrderType orderType, double unitPrice,
            double packageWeight, DateTime requestedDeliveryDate, int quantity)
        {
            // Values go through the property setters, so Quantity also raises the weight
            // notifications, which no listener can receive yet.
            ProductCodeOrdinal = productCodeOrdinal;
            ProductCodeId = productCodeId;
            ProductCode = productCode;
            OrderType = orderType;
            UnitPrice = unitPrice;
            PackageWeight = packageWeight;
            RequestedDeliveryDate = requestedDeliveryDate;
            Quantity = quantity;
        }
    }
}
