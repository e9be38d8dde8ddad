// Stand-in for Xamarin.Firebase.Messaging / Iid / Analytics: the device's push token and the messaging service base.
using System;
using System.Collections.Generic;
using Android.App;

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data)
        {
            Data = data;
        }

        public IDictionary<string, string> Data { get; }
    }

    /// <summary>Firebase hands each push message to OnMessageReceived.</summary>
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        private const string TokenKey = "firebase_instance_token";

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>This install's push token: made once, then kept in the app's preferences.</summary>
        public string Token
        {
            get
            {
                var prefs = Application.Context.GetSharedPreferences("com.google.firebase.iid", Android.Content.FileCreationMode.Private);
                var token = prefs.GetString(TokenKey, null);
                if (token == null)
                {
                    // The token is a random value made on the device and never refreshed, whereas
                    // Firebase issues tokens from its servers and may rotate them.
                    token = Guid.NewGuid().ToString("N");
                    prefs.Edit().PutString(TokenKey, token).Apply();
                }

                return token;
            }
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>Keeps the events logged (nothing is sent from here).</summary>
    public class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();

        public List<KeyValuePair<string, Android.OS.Bundle>> LoggedEvents { get; } = new List<KeyValuePair<string, Android.OS.Bundle>>();

        public static FirebaseAnalytics GetInstance(Android.Content.Context context)
        {
            return Instance;
        }

        public void LogEvent(string name, Android.OS.Bundle parameters)
        {
            lock (LoggedEvents)
            {
                LoggedEvents.Add(new KeyValuePair<string, Android.OS.Bundle>(name, parameters));
            }
        }
    }
}
