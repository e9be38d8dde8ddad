/*
 * Extends UserDto with an optional category id, which is null when none is set.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class SupporterDto : UserDto
    {
        [DataMember(IsRequired = false, Name = "CategoryId")]
        public Guid? CategoryId { get; set; }
    }
}
