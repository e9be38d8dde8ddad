/*
 * Three required on/off switches for news, product and warning notifications. With
 * DataContractSerializer, a payload missing any one of these keys fails to deserialize instead of
 * defaulting to false.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class NotificationSetting
    {
        [DataMember(Name = "NewsNotificationEnabled", IsRequired = true)]
        public bool NewsNotificationEnabled { get; set; }

        [DataMember(Name = "ProductNotificationEnabled", IsRequired = true)]
        public bool ProductNotificationEnabled { get; set; }

        [DataMember(Name = "WarningNotificationEnabled", IsRequired = true)]
        public bool WarningNotificationEnabled { get; set; }
    }
}
