/*
 * Extends UserDto with an optional category and sales manager, each given both as an id and as a
 * nested object.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class SalesStaffDto : UserDto
    {
        [DataMember(Name = "CategoryId", IsRequired = false)]
        public Guid? CategoryId { get; set; }

        [DataMember(Name = "Category", IsRequired = false)]
        public Category Category { get; set; }

        [DataMember(Name = "SalesManagerId", IsRequired = false)]
        public Guid? SalesManagerId { get; set; }

        /// <summary>
        /// Self-referencing, so a chain of managers nests one SalesStaffDto per level.
        /// </summary>
        [DataMember(Name = "SalesManager", IsRequired = false)]
        public SalesStaffDto SalesManager { get; set; }
    }
}
