/*
 * Compact customer record with id, name, codes, contact details, and a customer type plus its
 * display text. It can be created empty or filled in one step through the full constructor.
 */
using EvbeNex.Shared.Enums;
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ShortCustomer
    {
        [DataMember(Name = "Id")]
        public Guid Id { get; set; }

        [DataMember(Name = "CustomerCodes", IsRequired = false)]
        public string CustomerCodes { get; set; }

        [DataMember(Name = "CustomerName")]
        public string CustomerName { get; set; }

        [DataMember(Name = "CustomerCode")]
        public string CustomerCode { get; set; }

        [DataMember(Name = "Phone", IsRequired = false)]
        public string Phone { get; set; }

        [DataMember(Name = "Address", IsRequired = false)]
        public string Address { get; set; }

        [DataMember(Name = "CustomerType", IsRequired = false)]
        public CustomerCodeType CustomerType { get; set; }

        [DataMember(Name = "CustomerTypeDisplay", IsRequired = false)]
        public string CustomerTypeDisplay { get; set; }
        
        /// <summary>
        /// Kept alongside the full constructor so callers and serializers that need one can create
        /// an empty instance.
        /// </summary>
        public ShortCustomer()
        { 
        
        }

        /// <summary>
        /// Parameter order differs from property order: codes, second, fills CustomerCodes, while
        /// customerCode, seventh, fills CustomerCode. Both are strings, as are address and phone,
        /// so swapped arguments compile without error.
        /// </summary>
        public ShortCustomer(Guid id, string codes, string name, string address, string phone, CustomerCodeType customerType, string customerCode, string customerTypeDisplay)
        {
            this.Id = id;
            this.Address = address;
            this.CustomerName = name;
            this.Phone = phone;
            this.CustomerCodes = codes;
            this.CustomerType = customerType;
            this.CustomerCode = customerCode;
            this.CustomerTypeDisplay = customerTypeDisplay;
        }
    }
}
