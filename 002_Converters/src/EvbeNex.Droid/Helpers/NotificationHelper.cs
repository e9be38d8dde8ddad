/*
 * Supplies push registration details: the Firebase instance id token, a fixed device name and the
 * Android OS type.
 */
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Shared.Enums;
using Firebase.Iid;

namespace EvbeNex.Droid.Helpers
{
    internal class NotificationHelper : INotificationHelper
    {
        public string DeviceToken => FirebaseInstanceId.Instance.Token;
        public string DeviceName => "Android phone";
        public OsType OsType => OsType.Android;
    }
}
