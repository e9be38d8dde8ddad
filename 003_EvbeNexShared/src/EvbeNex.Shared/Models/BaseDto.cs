/*
 * Abstract root that gives each DTO deriving from it a required Guid Id under the key Id.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public abstract class BaseDto
    {
        [DataMember(Name = "Id", IsRequired = true)]
        public Guid Id { get; set; }
    }
}
