/*
 * Carries everything in OrderForCreateDto plus a Guid under the key id that identifies the order
 * to edit.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class OrderForEditDto : OrderForCreateDto
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }
    }
}
