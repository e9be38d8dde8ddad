/*
 * A minimal Id and Name pair for a factory, using PascalCase keys rather than the camelCase keys
 * of Factory.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class FactoryDto
    {
        [DataMember(Name = "Id")]
        public Guid Id { get; set; }

        [DataMember(Name = "Name")]
        public String Name { get; set; }
    }
}
