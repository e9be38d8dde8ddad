// Stand-in for the Android device itself: the installed app's manifest, its data folders, system services and started activities.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Views.InputMethods;

namespace Android
{
    internal static class Device
    {
        private static readonly object Lock = new object();
        private static AppManifest _manifest;

        public static readonly List<Intent> Broadcasts = new List<Intent>();
        public static readonly List<Intent> StartedIntents = new List<Intent>();
        public static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>Where the device tells what it did outside the app (another app opened, a picker waiting): the console unless the host takes it.</summary>
        public static Action<string> Said = Console.WriteLine;

        private static Action<Result, Intent> _waitingForResult;

        public static readonly PackageManager PackageManager = new PackageManager();
        public static readonly Resources Resources = new Resources();
        public static readonly AssetManager Assets = new AssetManager();
        public static readonly ContentResolver ContentResolver = new ContentResolver();
        private static readonly ConnectivityManager Connectivity = new ConnectivityManager();
        private static readonly InputMethodManager InputMethod = new InputMethodManager();
        private static readonly NotificationManager Notifications = new NotificationManager();

        public static AppManifest Manifest
        {
            get
            {
                lock (Lock)
                {
                    return _manifest ??= AppManifest.Load();
                }
            }
        }

        /// <summary>The device's storage root: ANDROID_DEVICE_DIR, or a folder under the temp folder.</summary>
        public static string RootFolder
        {
            get
            {
                var root = System.Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Path.GetTempPath(), "android-device");
                }

                return EnsureFolder(root);
            }
        }

        public static string DataFolder => EnsureFolder(Path.Combine(RootFolder, "data", Manifest.PackageName));

        public static string ExternalStorageFolder => EnsureFolder(Path.Combine(RootFolder, "sdcard"));

        /// <summary>The address a url is fetched from: ANDROID_HOSTS ("name=http://host:port;…", as a hosts file) points a server's name at this machine.</summary>
        public static string Resolve(string url)
        {
            var uri = new System.Uri(url);
            foreach (var entry in (System.Environment.GetEnvironmentVariable("ANDROID_HOSTS") ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = entry.Split('=', 2, StringSplitOptions.TrimEntries);
                if (pair.Length == 2 && pair[0] == uri.Host)
                {
                    return pair[1].TrimEnd('/') + uri.PathAndQuery;
                }
            }

            return url;
        }

        public static string EnsureFolder(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        public static object GetSystemService(string name, Context context)
        {
            switch (name)
            {
                case Context.ConnectivityService:
                    return Connectivity;
                case Context.InputMethodService:
                    return InputMethod;
                case Context.NotificationService:
                    return Notifications;
                case Context.LayoutInflaterService:
                    return new Android.Views.LayoutInflater(context);
                default:
                    return null;
            }
        }

        /// <summary>Starts an activity the way the system does: creates it and runs it to the resumed state.</summary>
        public static void StartActivity(Intent intent, Context from)
        {
            lock (StartedIntents)
            {
                StartedIntents.Add(intent);
            }

            // An intent naming no activity type is only reported here, not resolved to another
            // app; on Android an intent that no activity can take throws
            // ActivityNotFoundException.
            if (intent.ComponentType == null || !typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                Said($"[device] opens {intent.Data?.ToString() ?? intent.Action}");
                return;
            }

            lock (Activities)
            {
                var top = Activities.Count > 0 ? Activities[Activities.Count - 1] : null;
                // Of the launch flags and modes only SingleTop is looked at here; others such as
                // ClearTop or SingleTask have no effect, unlike on Android.
                var singleTop = (intent.Flags & ActivityFlags.SingleTop) != 0
                                || (intent.ComponentType.GetCustomAttributes(typeof(ActivityAttribute), true) is ActivityAttribute[] attributes
                                    && attributes.Length > 0 && attributes[0].LaunchMode == LaunchMode.SingleTop);
                if (singleTop && top != null && top.GetType() == intent.ComponentType)
                {
                    top.DeliverNewIntent(intent);
                    return;
                }
            }

            // The activity is made and launched within this call, while Android starts it only
            // after the caller's current callback returns.
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            activity.Launch();
        }

        /// <summary>Starts another app for a result (the file picker of a chooser): it waits for the user's answer, given to Answer.</summary>
        public static void StartActivityForResult(Intent intent, Action<Result, Intent> onResult)
        {
            _waitingForResult = onResult;
            Said($"[device] picker open: {intent.GetStringExtra("android.intent.extra.TITLE") ?? intent.Action} (answer: pick <file>, or pick alone to cancel)");
        }

        /// <summary>The user's answer in the picker: the file picked, or none (cancelled); false when no picker waits.</summary>
        public static bool Answer(string path)
        {
            var onResult = _waitingForResult;
            _waitingForResult = null;
            if (onResult == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(path))
            {
                onResult(Result.Canceled, null);
            }
            else
            {
                onResult(Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(path)))));
            }

            return true;
        }

        internal class AppManifest
        {
            public string PackageName { get; private set; }

            public string VersionName { get; private set; }

            public int VersionCode { get; private set; }

            /// <summary>Reads AndroidManifest.xml beside the app's assemblies.</summary>
            public static AppManifest Load()
            {
                var path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                var manifest = new AppManifest
                {
                    PackageName = (System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "app").ToLowerInvariant(),
                    VersionName = "1.0"
                };

                if (!File.Exists(path))
                {
                    return manifest;
                }

                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = XDocument.Load(path).Root;
                manifest.PackageName = (string)root.Attribute("package") ?? manifest.PackageName;
                manifest.VersionName = (string)root.Attribute(android + "versionName") ?? manifest.VersionName;
                manifest.VersionCode = (int?)root.Attribute(android + "versionCode") ?? 0;
                return manifest;
            }
        }
    }
}
