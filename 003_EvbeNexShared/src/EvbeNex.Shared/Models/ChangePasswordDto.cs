/*
 * Carries a password change request; both the current and the new password are marked required, so
 * neither may be absent on the wire.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class ChangePasswordDto
    {
        [DataMember(Name = "CurrentPassword", IsRequired = true)]
        public string CurrentPassword { get; set; }

        [DataMember(Name = "NewPassword", IsRequired = true)]
        public string NewPassword { get; set; }
    }
}
