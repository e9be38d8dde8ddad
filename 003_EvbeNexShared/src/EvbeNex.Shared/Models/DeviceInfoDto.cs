/*
 * Describes a device's identity, operating system, language and version as a data contract whose
 * Name values are the exact, case-sensitive wire keys.
 */
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class DeviceInfoDto
    {
        /// <summary>
        /// Deserialization fails if this key, DeviceName or OsType is absent.
        /// </summary>
        [DataMember(Name = "DeviceId", IsRequired = true)]
        public string DeviceId { get; set; }

        [DataMember(Name = "DeviceName", IsRequired = true)]
        public string DeviceName { get; set; }

        [DataMember(Name = "OsType", IsRequired = true)]
        public OsType OsType { get; set; }

        [DataMember(Name = "OsVersion")]
        public string OsVersion { get; set; }

        [DataMember(Name = "language")]
        public LanguageType Language { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

    }
}
