/*
 * A customer's receivable value, with its previous value and the time it was updated, as sent by
 * the server.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class AccountReceivableDetails
    {
        [DataMember(Name = "CustomerCode")]
        public string CustomerCode { get; set; }

        [DataMember(Name = "CustomerName")]
        public string CustomerName { get; set; }

        [DataMember(Name = "Value")]
        public double Value { get; set; }

        /// <summary>
        /// Both are nullable, so when either is missing from the data it stays null rather than
        /// becoming 0 or DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "PreviousValue")]
        public double? PreviousValue { get; set; }

        [DataMember(Name = "UpdatedTime")]
        public DateTime? UpdatedTime { get; set; }
    }
}
