/*
 * Records one order status change with its update time, plus two accountant fields kept on the
 * contract.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderHistoryDto
    {
        /// <summary>
        /// Marked obsolete, yet still serialized under its DataMember key, like
        /// NoteFromSaleAccountant.
        /// </summary>
        [Obsolete("From API version 2.1")]
        [DataMember(Name = "saleAccountantName")]
        public string SaleAccountantName { get; set; }

        [DataMember(Name = "orderStatus")]
        public OrderStatus OrderStatus { get; set; }

        [DataMember(Name = "updatedTime")]
        public DateTime UpdatedTime { get; set; }

        [Obsolete("From API version 2.1")]
        [DataMember(Name = "noteFromSaleAccountant")]
        public string NoteFromSaleAccountant { get; set; }
    }
}
