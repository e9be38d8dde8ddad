// Stand-in for Mono.Android's Android.Content (Context, Intent, shared preferences, content resolver, package manager).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Database;
using Android.Net;
using Android.OS;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000
    }

    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";

        public virtual Context ApplicationContext => Application.Context;

        public virtual string PackageName => Device.Manifest.PackageName;

        public virtual PackageManager PackageManager => Device.PackageManager;

        public virtual Resources Resources => Device.Resources;

        public virtual AssetManager Assets => Device.Assets;

        public virtual ContentResolver ContentResolver => Device.ContentResolver;

        public virtual Java.IO.File FilesDir => new Java.IO.File(Device.EnsureFolder(Path.Combine(Device.DataFolder, "files")));

        /// <summary>
        /// The attribute set and default styles are dropped, and the TypedArray returned answers
        /// every lookup with the caller's default. Android instead reads the values from the view's
        /// xml and its theme.
        /// </summary>
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray(attrs);

        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(attrs);

        /// <summary>A context whose resources use the given configuration.</summary>
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration) => new ConfiguredContext(this, overrideConfiguration);

        public virtual object GetSystemService(string name)
        {
            return Device.GetSystemService(name, this);
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Open(name);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            Device.Broadcasts.Add(intent);
            Device.Said($"[device] {intent.Action} {intent.Data}");
        }

        public virtual void StartActivity(Intent intent)
        {
            Device.StartActivity(intent, this);
        }

        public virtual void StartActivity(Type activityType)
        {
            StartActivity(new Intent(this, activityType));
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class ContextWrapper : Context
    {
    }

    internal class ConfiguredContext : ContextWrapper
    {
        private readonly Context _base;
        private readonly Resources _resources;

        public ConfiguredContext(Context baseContext, Configuration configuration)
        {
            _base = baseContext;
            _resources = new Resources(configuration, baseContext.Resources.DisplayMetrics);
        }

        public override Resources Resources => _resources;

        public override Context ApplicationContext => _base.ApplicationContext;
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ExtraStream = "android.intent.extra.STREAM";

        private readonly Bundle _extras = new Bundle();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        public Type ComponentType { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent("android.intent.action.CHOOSER");
            chooser._extras.Put("android.intent.extra.INTENT", target);
            chooser._extras.PutString("android.intent.extra.TITLE", title);
            return chooser;
        }

        /// <summary>
        /// SetType keeps any data and SetData keeps any type here, unlike Android, where each call
        /// clears the other.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public string Type { get; private set; }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            _extras.Put(name, value);
            return this;
        }

        public string GetStringExtra(string name)
        {
            return _extras.GetString(name);
        }
    }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);

        string GetString(string key, string defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutString(string key, string value);

        void Apply();

        bool Commit();
    }

    /// <summary>Shared preferences kept, as on a device, in an xml file under the app's data folder.</summary>
    internal class SharedPreferences : ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Opened = new Dictionary<string, SharedPreferences>();
        private readonly object _lock = new object();
        private readonly string _path;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        private SharedPreferences(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (var element in XDocument.Load(path).Root.Elements())
                {
                    var key = (string)element.Attribute("name");
                    _values[key] = element.Name.LocalName == "boolean"
                        ? bool.Parse((string)element.Attribute("value"))
                        : (object)element.Value;
                }
            }
        }

        public static SharedPreferences Open(string name)
        {
            lock (Opened)
            {
                var path = Path.Combine(Device.EnsureFolder(Path.Combine(Device.DataFolder, "shared_prefs")), name + ".xml");
                if (!Opened.TryGetValue(path, out var prefs))
                {
                    prefs = new SharedPreferences(path);
                    Opened[path] = prefs;
                }

                return prefs;
            }
        }

        /// <summary>
        /// A value stored under the key with another type gives the default in both getters here,
        /// unlike Android, which throws a ClassCastException.
        /// </summary>
        public bool GetBoolean(string key, bool defValue)
        {
            lock (_lock)
            {
                return _values.TryGetValue(key, out var value) && value is bool b ? b : defValue;
            }
        }

        public string GetString(string key, string defValue)
        {
            lock (_lock)
            {
                return _values.TryGetValue(key, out var value) && value is string s ? s : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private void Write(Dictionary<string, object> changes)
        {
            lock (_lock)
            {
                foreach (var change in changes)
                {
                    _values[change.Key] = change.Value;
                }

                var root = new XElement("map", _values.Select(pair => pair.Value is bool b
                    ? new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", b ? "true" : "false"))
                    : new XElement("string", new XAttribute("name", pair.Key), pair.Value)));
                new XDocument(root).Save(_path);
            }
        }

        private class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                _changes[key] = value;
                return this;
            }

            /// <summary>
            /// The file is written before Apply returns, as with Commit, unlike Android, where
            /// Apply updates memory at once and writes to disk in the background.
            /// </summary>
            public void Apply()
            {
                _owner.Write(_changes);
            }

            /// <summary>
            /// Returns true whenever the save does not throw; a failed write raises the exception
            /// instead of giving false as on Android.
            /// </summary>
            public bool Commit()
            {
                _owner.Write(_changes);
                return true;
            }
        }
    }

    /// <summary>Answers for file: uris (content providers are not there).</summary>
    public class ContentResolver : Java.Lang.Object
    {
        /// <summary>
        /// Projection, selection and sort order are ignored: the cursor always has FileCursor's
        /// four columns for the one file, unlike Android, which returns only the requested columns.
        /// </summary>
        public ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var path = LocalPath(uri);
            if (path == null || !File.Exists(path))
            {
                return null;
            }

            return new FileCursor(path);
        }

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = LocalPath(uri) ?? throw new FileNotFoundException("No content provider: " + uri);
            return File.OpenRead(path);
        }

        public ParcelFileDescriptor OpenFileDescriptor(Android.Net.Uri uri, string mode)
        {
            var path = LocalPath(uri) ?? throw new FileNotFoundException("No content provider: " + uri);
            return new ParcelFileDescriptor(path, mode);
        }

        private static string LocalPath(Android.Net.Uri uri)
        {
            return uri != null && uri.Scheme == "file" ? uri.Path : null;
        }

        private class FileCursor : Java.Lang.Object, ICursor
        {
            private readonly string[] _columns = { "_id", "_display_name", "_data", "_size" };
            private readonly string[] _values;
            private int _position = -1;

            public FileCursor(string path)
            {
                _values = new[] { path, Path.GetFileName(path), path, new FileInfo(path).Length.ToString() };
            }

            public int GetColumnIndex(string columnName) => Array.IndexOf(_columns, columnName);

            public bool MoveToFirst()
            {
                _position = 0;
                return true;
            }

            /// <summary>
            /// An unknown column, index -1, gives null here, while an Android cursor throws.
            /// </summary>
            public string GetString(int columnIndex) => _position == 0 && columnIndex >= 0 ? _values[columnIndex] : null;

            public void Close()
            {
                _position = -1;
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        None = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        KeyboardHidden = 0x20,
        ScreenSize = 0x400
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>Reads the installed package's info from the app's manifest.</summary>
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = Device.Manifest;
            // Only the app's own package is known here, and any other name throws
            // NameNotFoundException, while Android finds every installed package.
            if (packageName != manifest.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }

            return new PackageInfo
            {
                PackageName = manifest.PackageName,
                VersionName = manifest.VersionName,
                VersionCode = manifest.VersionCode
            };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}
