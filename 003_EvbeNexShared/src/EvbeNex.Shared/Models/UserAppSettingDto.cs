/*
 * Per-user app setting that holds only a WeightUnit enum value.
 */
using EvbeNex.Shared.Enums;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class UserAppSettingDto
    {
        [DataMember(Name = "WeightUnit")]
        public WeightUnit WeightUnit { get; set; }
    }
}
