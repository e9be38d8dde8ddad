/*
 * Extends the order-creation contract with the data returned for a stored order: identifiers,
 * confirmation code, timestamps, status, sales order numbers, payment and deposit figures, factory
 * contacts, accountant notes and pricing strategy. Wire keys are exact and case-sensitive. Most
 * are camelCase, but some, such as ConfirmCode and PricingStrategy, are PascalCase.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderResponseDto : OrderForCreateDto
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "ConfirmCode")]
        public string ConfirmCode { get; set; }

        [DataMember(Name = "updatedTime")]
        public DateTime UpdatedTime { get; set; }

        [DataMember(Name = "createdTime")]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "creatorId")]
        public Guid CreatorId { get; set; }

        [DataMember(Name = "orderStatus")]
        public OrderStatus OrderStatus { get; set; }

        /// <summary>
        /// Each entry is one sales order with its own number, status and QR code.
        /// </summary>
        [DataMember(Name = "orderNumbers")]
        public List<SalesOrderResponse> OrderNumbers { get; set; }

        /// <summary>
        /// The C# name differs from the wire key "totalPrice", and only the key decides
        /// serialization.
        /// </summary>
        [DataMember(Name = "totalPrice")]
        public double PaymentAmount { get; set; }

        [DataMember(Name = "confirmDeliveryDate")]
        public DateTime? ConfirmDeliveryDate { get; set; }

        [DataMember(Name = "canViewConfirmedDepositAmount")]
        public bool CanViewConfirmedDepositAmount { get; set; }

        /// <summary>
        /// Nullable, so an absent or null amount stays distinct from zero.
        /// </summary>
        [DataMember(Name = "confirmedDepositAmount")]
        public double? ConfirmedDepositAmount { get; set; }

        [DataMember(Name = "factoryName")]
        public string FactoryName { get; set; }

        [DataMember(Name = "hotline1")]
        public FactoryHotlineDto Hotline1 { get; set; }

        [DataMember(Name = "hotline2")]
        public FactoryHotlineDto Hotline2 { get; set; }

        [DataMember(Name = "saleAccountantName")]
        public string SaleAccountantName { get; set; }

        [DataMember(Name = "saleAccountantComment")]
        public string SaleAccountantComment { get; set; }

        [DataMember(Name = "PricingStrategy")]
        public PricingStrategy PricingStrategy { get; set; }

        [DataMember(Name = "isBelongToRepSales")]
        public bool IsBelongToRepSales { get; set; }

    }
}
