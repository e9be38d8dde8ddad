// Stand-in for Mono.Android's Android.App (Application, Activity, Service, notifications, the manifest attributes).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        private static readonly Application Instance = new Application();

        /// <summary>The application's context.</summary>
        public static Context Context => Instance;

        public override Context ApplicationContext => Instance;
    }

    public class Activity : ContextWrapper
    {

        private Android.Widget.FrameLayout _contentFrame;

        public Intent Intent { get; set; } = new Intent();

        public bool IsFinishing { get; private set; }

        public bool IsResumed { get; private set; }

        public IWindowManager WindowManager { get; } = new WindowManagerImpl();

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public Activity Parent => null;

        /// <summary>Runs the activity to the resumed state, as the system does when it is started.</summary>
        public void Launch(Bundle savedInstanceState = null)
        {
            OnCreate(savedInstanceState);
            OnStart();
            lock (Device.Activities)
            {
                Device.Activities.Add(this);
            }

            Resume();
        }

        public void Resume()
        {
            IsResumed = true;
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;
            OnResume();
        }

        public void Pause()
        {
            IsResumed = false;
            OnPause();
        }

        /// <summary>
        /// Pause, stop and destroy all run before Finish returns, unlike Android, which only marks
        /// the activity as finishing and calls those callbacks later from the main loop.
        /// </summary>
        public virtual void Finish()
        {
            if (IsFinishing)
            {
                return;
            }

            IsFinishing = true;
            if (IsResumed)
            {
                Pause();
            }

            OnStop();
            OnDestroy();
            lock (Device.Activities)
            {
                Device.Activities.Remove(this);
                if (Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity == this)
                {
                    Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity =
                        Device.Activities.Count > 0 ? Device.Activities[Device.Activities.Count - 1] : null;
                }
            }
        }

        /// <summary>
        /// The activity is paused but OnStop is not called, unlike Android, where an activity moved
        /// to the back is also stopped.
        /// </summary>
        public virtual bool MoveTaskToBack(bool nonRoot)
        {
            if (IsResumed)
            {
                Pause();
            }

            return true;
        }

        /// <summary>The window's content frame (id android.R.id.content); the content view is its first child.</summary>
        public Android.Widget.FrameLayout ContentFrame => _contentFrame ??= new Android.Widget.FrameLayout(this) { Id = Android.Resource.Id.Content };

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            ContentFrame.RemoveAllViews();
            ContentFrame.AddView(view);
        }

        /// <summary>The view with this id in the content, or null.</summary>
        public virtual T FindViewById<T>(int id) where T : View
        {
            return ContentFrame.FindViewById<T>(id);
        }

        public View FindViewById(int id) => FindViewById<View>(id);

        /// <summary>
        /// The action runs at once on the calling thread, unlike Android, which posts it to the UI
        /// thread's queue when called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            action();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// The requestCode is dropped here, unlike Android, which hands it back to OnActivityResult
        /// when the started activity returns a result.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StartActivity(intent);
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void DeliverNewIntent(Intent intent)
        {
            OnNewIntent(intent);
        }

        /// <summary>
        /// Assigning Intent here differs from Android, where the Intent property keeps the original
        /// intent until SetIntent is called.
        /// </summary>
        protected virtual void OnNewIntent(Intent intent)
        {
            Intent = intent;
        }

        private class WindowManagerImpl : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    public class Service : ContextWrapper
    {
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000
    }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public int RequestCode { get; }

        public Intent Intent { get; }

        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// The flags are only stored, so NoCreate still gives a new object and UpdateCurrent
        /// changes nothing. Android, by contrast, returns null for NoCreate when no matching
        /// PendingIntent exists.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(context, requestCode, intent, flags);
        }

        /// <summary>What the system does when the user taps the notification.</summary>
        public void Send()
        {
            Application.Context.StartActivity(Intent);
        }
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }

        public int SmallIcon { get; set; }

        public string ContentTitle { get; set; }

        public string ContentText { get; set; }

        public string BigText { get; set; }

        public bool AutoCancel { get; set; }

        public long When { get; set; }

        public long[] Vibrate { get; set; }

        public Android.Net.Uri Sound { get; set; }

        public PendingIntent ContentIntent { get; set; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }

        public long[] VibrationPattern { get; private set; }

        public bool VibrationEnabled { get; private set; }

        public void SetVibrationPattern(long[] pattern)
        {
            VibrationPattern = pattern;
        }

        public void EnableVibration(bool vibration)
        {
            VibrationEnabled = vibration;
        }
    }

    /// <summary>The status bar: keeps the channels and the notifications shown.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public Dictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel>();

        public Dictionary<int, Notification> ActiveNotifications { get; } = new Dictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Channels)
            {
                Channels[channel.Id] = channel;
            }
        }

        public void Notify(int id, Notification notification)
        {
            lock (ActiveNotifications)
            {
                ActiveNotifications[id] = notification;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public string Theme { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }
}
