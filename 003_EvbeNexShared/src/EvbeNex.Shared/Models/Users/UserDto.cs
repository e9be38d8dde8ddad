/*
 * Carries a user's account and profile as a data contract on top of BaseDto. It holds the login
 * name, contact details, a nullable location id beside a Location object, role, country, weight
 * unit, whether ordering is allowed, a ProUserId with its ProRequestStatus, and three notification
 * switches. Clone gives a shallow copy for editing.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class UserDto : BaseDto
    {
        [DataMember(Name = "Username")]
        public string Username { get; set; }

        [DataMember(Name = "FullName")]
        public string FullName { get; set; }

        [DataMember(Name = "PhoneNumber")]
        public string PhoneNumber { get; set; }

        [DataMember(Name = "Email")]
        public string Email { get; set; }

        [DataMember(Name = "Address")]
        public string Address { get; set; }

        [DataMember(Name = "LocationId")]
        public Guid? LocationId { get; set; }

        [DataMember(Name = "Location")]
        public Location Location { get; set; }

        [DataMember(Name = "Role")]
        public UserRole Role { get; set; }

        [DataMember(Name = "Country")]
        public Country Country { get; set; }

        [DataMember(Name = "WeightUnit")]
        public WeightUnit WeightUnit { get; set; }

        [DataMember(Name = "AllowOrder")]
        public bool AllowOrder { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as Guid.Empty.
        /// </summary>
        [DataMember(Name = "ProUserId")]
        public Guid ProUserId { get; set; }

        [DataMember(Name = "ProRequestStatus")]
        public ProRequestStatus ProRequestStatus { get; set; }

        [DataMember(Name = "WarningNotificationEnabled")]
        public bool WarningNotificationEnabled { get; set; }

        [DataMember(Name = "ProductNotificationEnabled")]
        public bool ProductNotificationEnabled { get; set; }

        [DataMember(Name = "NewsNotificationEnabled")]
        public bool NewsNotificationEnabled { get; set; }

        /// <summary>
        /// MemberwiseClone copies every field, BaseDto's included, one level deep, so the copy
        /// shares the same Location object; changing that object shows in both, while assigning a
        /// property of the copy does not.
        /// </summary>
        public UserDto Clone()
        {
            return (UserDto)MemberwiseClone();
        }
    }
}
