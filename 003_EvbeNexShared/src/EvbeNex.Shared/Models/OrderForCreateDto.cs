/*
 * Request body for creating an order. It carries the target factory, customer details, delivery
 * data and totals, and its line items are OrderDetailDto entries; all members use camelCase wire
 * names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderForCreateDto
    {
        [DataMember(Name = "factoryId")]
        public Guid FactoryId { get; set; }

        [DataMember(Name = "customerName")]
        public string CustomerName { get; set; }

        [DataMember(Name = "customerCode")]
        public string CustomerCode { get; set; }

        /// <summary>
        /// Non-nullable Guid, so an omitted value arrives as Guid.Empty rather than null.
        /// </summary>
        [DataMember(Name = "customerCodeId")]
        public Guid CustomerCodeId { get; set; }

        [DataMember(Name = "addedDaysForRDD")]
        public int AddedDaysForRDD { get; set; }

        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "shippingAddress")]
        public string ShippingAddress { get; set; }

        /// <summary>
        /// DeliveryDate and TotalOriginalPrice are nullable and may be left out, while TotalWeight
        /// and AddedDaysForRDD default to zero when absent.
        /// </summary>
        [DataMember(Name = "deliveryDate")]
        public DateTime? DeliveryDate { get; set; }

        [DataMember(Name = "totalWeight")]
        public double TotalWeight { get; set; }

        [DataMember(Name = "totalOriginalPrice")]
        public double? TotalOriginalPrice { get; set; }

        [DataMember(Name = "note")]
        public string Note { get; set; }

        [DataMember(Name = "orderDetails")]
        public List<OrderDetailDto> OrderDetails { get; set; }
    }
}
