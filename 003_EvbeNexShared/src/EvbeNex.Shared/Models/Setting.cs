/*
 * App-level settings delivered as four optional strings: security code, login image URL, release
 * notes and app version. Any of them may be absent from the payload, leaving that property null.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Setting
    {
        [DataMember(Name = "SecurityCode", IsRequired = false)]
        public string SecurityCode { get; set; }

        [DataMember(Name = "LoginImageUrl", IsRequired = false)]
        public string LoginImageUrl { get; set; }

        [DataMember(Name = "ReleaseNotes", IsRequired = false)]
        public string ReleaseNotes { get; set; }

        [DataMember(Name = "AppVersion", IsRequired = false)]
        public string AppVersion { get; set; }
    }
}
