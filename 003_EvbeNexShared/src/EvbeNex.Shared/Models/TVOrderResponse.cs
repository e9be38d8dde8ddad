/*
 * Order summary with the order's id and confirm code, customer details, prices and weight,
 * timestamps, status, the sale accountant's name and comment, and a list of sub-order strings.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class TVOrderResponse
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        /// <summary>
        /// This is the only Pascal-case wire name in the class; all the others are camelCase, and
        /// clients must use each spelling as written.
        /// </summary>
        [DataMember(Name = "ConfirmCode")]
        public string ConfirmCode { get; set; }

        [DataMember(Name = "customerCode")]
        public string CustomerCode { get; set; }

        [DataMember(Name = "customerName")]
        public string CustomerName { get; set; }

        [DataMember(Name = "phoneNumber")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Nullable, unlike totalPrice, so an order may carry no original price while its total
        /// price always has a numeric value.
        /// </summary>
        [DataMember(Name = "totalOriginalPrice")]
        public double? TotalOriginalPrice { get; set; }

        [DataMember(Name = "totalPrice")]
        public double TotalPrice { get; set; }

        [DataMember(Name = "totalWeight")]
        public double TotalWeight { get; set; }

        [DataMember(Name = "createdTime")]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "updatedTime")]
        public DateTime UpdatedTime { get; set; }

        [DataMember(Name = "orderStatus")]
        public OrderStatus OrderStatus { get; set; }

        [DataMember(Name = "saleAccountantName")]
        public string SaleAccountantName { get; set; }

        [DataMember(Name = "saleAccountantComment")]
        public string SaleAccountantComment { get; set; }

        [DataMember(Name = "subOrders")]
        public List<string> SubOrders { get; set; }

    }
}
