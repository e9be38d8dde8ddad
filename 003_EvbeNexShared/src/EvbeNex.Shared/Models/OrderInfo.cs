/*
 * Pairs a product code object with a total quantity; the class is marked obsolete with a message
 * citing API version 2.0.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    [Obsolete("From API version 2.0")]
    public class OrderInfo
    {
        [DataMember(Name = "ProductCode")]
        public ProductCodeDto ProductCode { get; set; }

        [DataMember(Name = "TotalQuantity")]
        public double TotalQuantity { get; set; }
    }
}
