/*
 * Summary of one order, with totals, status, creator, deposit details and delivery dates;
 * MyOrdersDto returns these in its orders list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ShortOrderDto
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Unlike the other members, its wire name is PascalCase (ConfirmCode), so clients must
        /// match that casing.
        /// </summary>
        [DataMember(Name = "ConfirmCode")]
        public string ConfirmCode { get; set; }

        [DataMember(Name = "customerCode")]
        public string CustomerCode { get; set; }

        [DataMember(Name = "updatedTime")]
        public DateTime UpdatedTime { get; set; }

        [DataMember(Name = "createdTime")]
        public DateTime CreatedTime { get; set; }

        /// <summary>
        /// TotalOriginalPrice is non-nullable here, while TotalPrice and TotalWeight are nullable,
        /// so only the latter two can arrive as null.
        /// </summary>
        [DataMember(Name = "totalOriginalPrice")]
        public double TotalOriginalPrice { get; set; }

        [DataMember(Name = "totalPrice")]
        public double? TotalPrice { get; set; }

        [DataMember(Name = "totalWeight")]
        public double? TotalWeight { get; set; }

        [DataMember(Name = "canViewConfirmedDepositAmount")]
        public bool CanViewConfirmedDepositAmount { get; set; }

        [DataMember(Name = "confirmedDepositAmount")]
        public double? ConfirmedDepositAmount { get; set; }

        [DataMember(Name = "orderStatus")]
        public OrderStatus OrderStatus { get; set; }

        [DataMember(Name = "creator")]
        public OrderCreatorDto Creator { get; set; }

        [DataMember(Name = "deliveryDate")]
        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// Holds a list of requested dates alongside the single DeliveryDate above.
        /// </summary>
        [DataMember(Name = "requestedDeliveryDates")]
        public List<DateTime> RequestedDeliveryDates { get; set; }
    }
}
