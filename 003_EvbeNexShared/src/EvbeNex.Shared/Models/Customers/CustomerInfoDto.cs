/*
 * A full customer profile extending BaseCustomerInfoDto. It holds identity and billing contact
 * strings, address, competitors text, area, brand, tags, sales volume and a customer type enum,
 * plus the customer's codes and contacts as nested collections. Each data member is marked not
 * required, so any key may be missing from a payload. A missing key leaves the property at its
 * default: null for references and nullable values, zero for numbers, and DateTime.MinValue for
 * CreatedTime.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    public class CustomerInfoDto : BaseCustomerInfoDto
    {
        [DataMember(Name = "PotentialCode", IsRequired = false)]
        public string PotentialCode { get; set; }

        [DataMember(Name = "Identify", IsRequired = false)]
        public string Identify { get; set; }

        [DataMember(Name = "Name", IsRequired = false)]
        public string Name { get; set; }

        [DataMember(Name = "BillName", IsRequired = false)]
        public string BillName { get; set; }

        [DataMember(Name = "Phone", IsRequired = false)]
        public string Phone { get; set; }

        [DataMember(Name = "BillPhone", IsRequired = false)]
        public string BillPhone { get; set; }

        [DataMember(Name = "CreatedTime", IsRequired = false)]
        public DateTime CreatedTime { get; set; }

        [DataMember(Name = "Address", IsRequired = false)]
        public string Address { get; set; }

        [DataMember(Name = "Competitors", IsRequired = false)]
        public string Competitors { get; set; }

        /// <summary>
        /// AreaId is nullable, so a customer with no area carries null rather than an empty Guid.
        /// Area holds the nested object when one is supplied.
        /// </summary>
        [DataMember(Name = "AreaId", IsRequired = false)]
        public Guid? AreaId { get; set; }

        [DataMember(Name = "Area", IsRequired = false)]
        public Area Area { get; set; }

        /// <summary>
        /// Unlike the members around it, SalesManId carries no DataMember attribute.
        /// </summary>
        public Guid SalesManId { get; set; }

        [DataMember(Name = "CategoriesDisplay", IsRequired = false)]
        public string CategoriesDisplay { get; set; }

        [DataMember(Name = "CustomerType", IsRequired = false)]
        public CustomerCodeType CustomerType { get; set; }

        [DataMember(Name = "CustomerCodes", IsRequired = false)]
        public ICollection<CustomerCodeDto> CustomerCodes { get; set; }

        [DataMember(Name = "CustomerContacts", IsRequired = false)]
        public ICollection<CustomerContact> CustomerContacts { get; set; }

        [DataMember(Name = "Brand", IsRequired = false)]
        public Brand Brand { get; set; }

        [DataMember(Name = "Tags", IsRequired = false)]
        public ICollection<string> Tags { get; set; }

        [DataMember(Name = "SalesVolumesQuantity", IsRequired = false)]
        public double SalesVolumesQuantity { get; set; }
    }
}
