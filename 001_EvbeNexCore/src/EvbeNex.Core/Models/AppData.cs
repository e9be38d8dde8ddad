/*
 * Holds the app's locally kept state: the chosen language and country, the logged-in user and
 * token, notification switches, recent searches, the order being built and some display data. Each
 * property carries a DataMember name, and those names rather than the property names are the keys
 * written and read, so renaming a Name stops old stored data from mapping to that property.
 * Collections and the order come with non-null defaults, so a freshly constructed instance can be
 * used without null checks.
 */
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System.Collections.Generic;

namespace EvbeNex.Core.Models
{
    [DataContract]
    public class AppData
    {
            [DataMember(Name = "language")]
            public LanguageType CurrentLanguage { get; set; }

            [DataMember(Name = "country")]
            public Country Country { get; set; }

            [DataMember(Name = "appVersion")]
            public string AppVersion { get; set; }

            //login locally
            [DataMember(Name = "username")]
            public string Username { get; set; }

            [DataMember(Name = "token")]
            public string Token { get; set; }

            [DataMember(Name = "deviceId")]
            public string DeviceId { get; set; }

            /// <summary>
            /// The stored key says "isFirstStartApp" but the value means the opposite (true = not
            /// first start), and new instances start as true.
            /// </summary>
            [DataMember(Name = "isFirstStartApp")]
            public bool IsNotFirstStartApp { get; set; } = true;

            [DataMember(Name = "notificationNewNews")]
            public bool NotificationNewNews { get; set; } 

            [DataMember(Name = "notificationNewProduct")]
            public bool NotificationNewProduct { get; set; } 

            [DataMember(Name = "notificationWarning")]
            public bool NotificationWarning { get; set; } 

            [DataMember(Name = "currentUser")]
            public UserDto CurrentUser { get; set; }

            [DataMember(Name = "RemoteNotificationData")]
            public NotificationInfoDto RemoteNotificationData { get; set; }

            [DataMember(Name = "UniversalUrl")]
            public string UniversalUrl { get; set; }

            /// <summary>
            /// Both search histories begin as empty lists so a new instance can be appended to
            /// directly.
            /// </summary>
            [DataMember(Name = "recentSearchesNews")]
            public List<string> RecentNewsSearches { get; set; } = new List<string>();

            [DataMember(Name = "recentSearchesProduct")]
            public List<string> RecentProductSearches { get; set; } = new List<string>();

            /// <summary>
            /// The default order has a null first argument and empty line and stock lists, giving a
            /// new instance an empty order instead of null.
            /// </summary>
            [DataMember(Name = "OrderModel")]
            public OrderModel OrderModel { get; set; } = new OrderModel(null, new List<OrderItemLineModel>(), new List<Stock>());

            [DataMember(Name = "AboutInformation")]
            public AboutInformation AboutInformation { get; set; }

            [DataMember(Name = "BackgroundImageUrl")]
            public string BackgroundImageUrl { get; set; }

    }
}
