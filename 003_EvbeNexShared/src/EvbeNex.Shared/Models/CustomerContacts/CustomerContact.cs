/*
 * A contact person for a customer: required name, phone, position enum, owning customer and the
 * customer codes the contact is tied to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class CustomerContact : BaseDto
    {
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "Phone", IsRequired = true)]
        public string Phone { get; set; }

        [DataMember(Name = "Position", IsRequired = true)]
        public CustomerContactPosition Position { get; set; }

        /// <summary>
        /// CustomerInfoDto also lists CustomerContacts, so these two types can point at each other.
        /// </summary>
        [DataMember(Name = "Customer", IsRequired = true)]
        public CustomerInfoDto Customer { get; set; }

        [DataMember(Name = "CustomerCodes", IsRequired = true)]
        public ICollection<CustomerCodeDto> CustomerCodes { get; set; }
    }
}
