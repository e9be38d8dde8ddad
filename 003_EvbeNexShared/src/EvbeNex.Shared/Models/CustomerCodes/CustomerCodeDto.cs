/*
 * Describes one customer code: its identifiers (OtherId, CustomerId, ERPId), name, address, city,
 * archival and order flags, creation time and numeric size. It also links back to the owning
 * CustomerInfoDto, its contacts and a category. Because it extends BaseCustomerCodeDto, it also
 * carries Id, ERPCustomerCode and AddedDaysForRDD.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class CustomerCodeDto : BaseCustomerCodeDto
    {
        [DataMember(Name = "OtherId")]
        public string OtherId { get; set; }

        [DataMember(Name = "CustomerId")]
        public Guid CustomerId { get; set; }

        [DataMember(Name = "ERPId")]
        public int ERPId { get; set; }

        [DataMember(Name = "Name")]
        public string Name { get; set; }

        [DataMember(Name = "Address")]
        public string Address { get; set; }

        [DataMember(Name = "City")]
        public string City { get; set; }

        [DataMember(Name = "Archival")]
        public bool Archival { get; set; }

        [DataMember(Name = "AllowOrder")]
        public bool AllowOrder { get; set; }

        [DataMember(Name = "Customer")]
        public CustomerInfoDto Customer { get; set; }

        [DataMember(Name = "CreatedTime")]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "Size")]
        public double Size { get; set; }

        [DataMember(Name = "Large")]
        public string Large { get; set; }

        [DataMember(Name = "CustomerContacts")]
        public ICollection<CustomerContact> CustomerContacts { get; set; }

        /// <summary>
        /// The wire key is Categories, in the plural, even though the property holds a single
        /// Category. Renaming the C# property does not change the key; only the Name argument does.
        /// </summary>
        [DataMember(Name = "Categories")]
        public Category Category { get; set; }
    }
}
