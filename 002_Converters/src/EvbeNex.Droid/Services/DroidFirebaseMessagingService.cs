/*
 * Turns each incoming Firebase Cloud Messaging message into an Android system notification.
 * OnMessageReceived copies the data-payload entries whose keys match NotificationInfoDto's
 * serializable member names into a string dictionary. IDictionaryExt.ToObject then converts those
 * strings into typed properties. When the message is a new promotion and the app is in the
 * foreground, a shared handler is raised so in-app content can refresh. SendNotification then
 * builds an intent that carries the DTO as JSON, creates the channel where needed, and posts the
 * notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Firebase.Messaging;
using Newtonsoft.Json;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.Helpers.Interface;
using MvvmCross;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using Java.Lang;

namespace EvbeNex.Droid.Services
{
    /// <summary>
    /// The MESSAGING_EVENT intent filter is what makes the Firebase library route received messages
    /// to this service.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class DroidFirebaseMessagingService : FirebaseMessagingService
    {
        // The builder and the channel both use this id, so they must match for the notification to
        // appear on Android 8.0 and later.
        const string ChannelId = "evbenex-channel-001";
        const string ChannelName = "evbenex-channel-name";

        public override void OnMessageReceived(RemoteMessage message)
        {
            // Only the data payload is read, and a message without one posts nothing.
            var source = message.Data;

            if(source != null)
            {
                //通知トラリメールの際はアプリ内で新着を更新するための挙動を挟む
                NotificationInfoDto notification = new NotificationInfoDto();
                // The names come from GetModelDataMembers, so a DataMember name takes precedence
                // over the property name, and JsonIgnore'd properties are never copied.
                var notificationMembers = GetModelDataMembers(notification.GetType());
                var notificationSourceDic = new Dictionary<string, string>();

                foreach (var member in notificationMembers)
                {
                    // This match is exact and case-sensitive, and payload keys that match no
                    // member are dropped.
                    if (source.ContainsKey(member))
                    {
                        var value = source[member];
                        notificationSourceDic[member] = value;
                    }
                }

                // Any value the property's type converter cannot parse throws here, and no
                // notification is posted.
                notification = notificationSourceDic.ToObject<NotificationInfoDto>();
                if (notification.Category == NotificationCategory.NewPromotion && Views.Base.MasterView.IsAppInForeground)
                {
                    var eventDataTransferHelper = Mvx.IoCProvider.Resolve<IEventDataTransferHelper>();
                    eventDataTransferHelper.PromotionReceiveHandler?.Invoke(this, null);
                }

                // This runs for every category, whether or not the promotion handler was raised.
                SendNotification(notification);
            }
        }

        void SendNotification(NotificationInfoDto notification)
        {
            var context = Android.App.Application.Context;

            // A backgrounded app is reopened through the splash screen, while a foregrounded one
            // goes straight to MasterView.
            var intent = new Intent(context, typeof(SplashScreen));
            if (Views.Base.MasterView.IsAppInForeground)
            {
                intent = new Intent(context, typeof(Views.Base.MasterView));
            }
            intent.PutExtra("RemoteNotificationDataObjectKey", JsonHelper.Serialize(notification));
            // With SingleTop, an activity already on top of the task gets the intent instead of a
            // new instance being stacked.
            intent.SetFlags(ActivityFlags.SingleTop);

            // A changing request code keeps UpdateCurrent from overwriting the JSON extra of an
            // earlier notification's pending intent.
            var pendingIntent = PendingIntent.GetActivity(context, GenerateUniqueInt(), intent, PendingIntentFlags.UpdateCurrent);

            var style = new NotificationCompat.BigTextStyle();

            var notificationBuilder = new NotificationCompat.Builder(this, ChannelId)
                .SetSmallIcon(Resource.Drawable.ic_evbenex_logo)
                .SetContentTitle(notification.Title)
                .SetContentText(notification.Alert)
                .SetAutoCancel(true)
                .SetWhen(JavaSystem.CurrentTimeMillis())
                .SetStyle(style.BigText(notification.Alert).SetBigContentTitle(notification.Title))
                .SetContentIntent(pendingIntent);

            var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channel = new NotificationChannel(ChannelId,
                    ChannelName,
                    NotificationImportance.High);

                // Android reads the array as a 1 s delay, then alternating on and off periods:
                // vibrate 1 s, pause 1 s, vibrate 1 s, pause 1 s.
                channel.SetVibrationPattern(new long[] { 1000, 1000, 1000, 1000, 1000 });
                channel.EnableVibration(true);

                notificationManager.CreateNotificationChannel(channel);
            }
            else
            {
                // Before Android 8.0 there are no channels, so vibration and the default
                // notification sound go on the notification itself.
                notificationBuilder.SetVibrate(new long[] { 1000, 1000, 1000, 1000, 1000 });
                notificationBuilder.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification));
            }

            // The id is the current tick count modulo 10000, so it lies between 0 and 9999; ticks
            // ending in ...123456 give 3456, and a later notification with the same id replaces
            // the earlier one.
            notificationManager.Notify((int)(DateTime.Now.Ticks % 10000), notificationBuilder.Build());

        }

        int GenerateUniqueInt()
        {
            // Casting the long tick count to int keeps its low 32 bits, so the result can be
            // negative.
            return (int)DateTime.Now.Ticks;
        }

        // Collects a name for each public property without JsonIgnore, using the first DataMember
        // attribute's Name when one is present.
        private List<string> GetModelDataMembers(Type type)
        {
            var properties = new List<string>();
            //Use reflection to get all properties on the source
            var propertyInfos = type.GetProperties();

            foreach (var sourceProperty in propertyInfos)
            {
                //Create attribute list
                var customJsonIgnoreAttrs = sourceProperty.GetCustomAttributes(typeof(JsonIgnoreAttribute), false).OfType<JsonIgnoreAttribute>().ToList();

                //check if any attributes are marked as "DataMember"
                var customDataMemberAttrs = sourceProperty.GetCustomAttributes(typeof(DataMemberAttribute), false).OfType<DataMemberAttribute>().ToList();
                var memberName = customDataMemberAttrs.Any() ? customDataMemberAttrs[0].Name : sourceProperty.Name; // DataMember Name given precedence.

                if (customJsonIgnoreAttrs.Any())
                {
                    continue;
                }

                properties.Add(memberName);
            }

            return properties;
        }
    }

    public static class IDictionaryExt
    {
        /// <summary>
        /// Fills a new T from string values by property, matching keys case-insensitively and
        /// skipping JsonIgnore'd properties; properties with no non-null matching value keep their
        /// defaults.
        /// </summary>
        public static T ToObject<T>(this IDictionary<string, string> dictionary)
            where T : new()
        {
            var obj = new T();
            var properties = obj.GetType().GetProperties();
            foreach (var sourceProperty in properties)
            {
                //Create attribute list
                var customJsonIgnoreAttrs = sourceProperty.GetCustomAttributes(typeof(JsonIgnoreAttribute), false).OfType<JsonIgnoreAttribute>().ToList();

                //check if any attributes are marked as "DataMember"
                var customDataMemberAttrs = sourceProperty.GetCustomAttributes(typeof(DataMemberAttribute), false).OfType<DataMemberAttribute>().ToList();
                var dataMemberName = customDataMemberAttrs.Any() ? customDataMemberAttrs[0].Name : sourceProperty.Name; // DataMember Name given precedence.

                if (customJsonIgnoreAttrs.Any())
                {
                    continue;
                }

                if (dictionary.Any(x => x.Value != null && x.Key.Equals(dataMemberName, StringComparison.OrdinalIgnoreCase)))
                {
                    var pair = dictionary.First(x => x.Key.Equals(dataMemberName, StringComparison.OrdinalIgnoreCase));

                    var propType = obj.GetType().GetProperty(sourceProperty.Name).PropertyType;
                    var underlyingType = Nullable.GetUnderlyingType(propType) ?? propType;
                    // Nullable types are converted via their underlying type, so a "5" for an int?
                    // property yields 5.
                    var value = TypeDescriptor.GetConverter(underlyingType).ConvertFromInvariantString(pair.Value);

                    obj.GetType().GetProperty(sourceProperty.Name).SetValue(obj, value, null);
                }

            }
            return obj;
        }
    }
}
