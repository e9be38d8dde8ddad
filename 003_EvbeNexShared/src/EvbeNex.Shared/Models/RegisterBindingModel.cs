/*
 * Registration input: a required phone number and an optional role.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    public class RegisterBindingModel
    {
        [Required]
        [DataMember(Name = "phonenumber", IsRequired = true)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// When no role is set, UserRole keeps Customer, the enum's 0 value.
        /// </summary>
        [DataMember(Name = "userrole", IsRequired = false)]
        public UserRole UserRole { get; set; }
    }
}
