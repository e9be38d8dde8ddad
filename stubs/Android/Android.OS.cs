// Stand-in for Mono.Android's Android.OS, Android.Util, Android.Net, Android.Database, Android.Provider, Android.Preferences and Android.Media.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Android.Content;

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        internal void Put(string key, object value) => _values[key] = value;

        internal object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29
    }

    public static class Build
    {
        /// <summary>The stand-in's Android version: the host's OS version stands for the release.</summary>
        public static class VERSION
        {
            /// <summary>
            /// Always Q in this stub, whereas on a device this is the API level that the system is
            /// running.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;

            public static string Release => System.Environment.OSVersion.Version.ToString();

            public static string Codename => "REL";
        }
    }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public const string DirectoryPictures = "Pictures";

        /// <summary>A public storage folder (a real folder under the device's storage root).</summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(Device.EnsureFolder(System.IO.Path.Combine(Device.ExternalStorageFolder, type)));
        }
    }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        internal ParcelFileDescriptor(string path, string mode)
        {
            Path = path;
            Mode = mode;
        }

        public string Path { get; }

        public string Mode { get; }

        public long StatSize => new System.IO.FileInfo(Path).Length;

        /// <summary>
        /// Empty in this stub: nothing is released, whereas Android closes the underlying file
        /// descriptor.
        /// </summary>
        public void Close()
        {
        }
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 3f;

        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 1920;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public string Scheme
        {
            get
            {
                var colon = _text.IndexOf(':');
                return colon > 0 ? _text.Substring(0, colon) : null;
            }
        }

        /// <summary>The decoded path part (for file:///a/b.png: /a/b.png).</summary>
        public string Path
        {
            get
            {
                var rest = Scheme == null ? _text : _text.Substring(Scheme.Length + 1);
                if (rest.StartsWith("//"))
                {
                    var slash = rest.IndexOf('/', 2);
                    rest = slash < 0 ? string.Empty : rest.Substring(slash);
                }

                var end = rest.IndexOfAny(new[] { '?', '#' });
                return System.Uri.UnescapeDataString(end < 0 ? rest : rest.Substring(0, end));
            }
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        }

        public override string ToString() => _text;

        public override bool Equals(object obj) => obj is Uri other && other._text == _text;

        public override int GetHashCode() => _text.GetHashCode();
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
        Ethernet = 9
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, string typeName, bool connected)
        {
            Type = type;
            TypeName = typeName;
            IsConnected = connected;
        }

        public ConnectivityType Type { get; }

        public string TypeName { get; }

        public bool IsConnected { get; }

        public bool IsConnectedOrConnecting => IsConnected;
    }

    /// <summary>Reports the machine's own network: the first interface that is up and is not the loopback.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                var active = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up
                                         && n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                                         && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
                if (active == null)
                {
                    return null;
                }

                var wifi = active.NetworkInterfaceType == NetworkInterfaceType.Wireless80211;
                return new NetworkInfo(wifi ? ConnectivityType.Wifi : ConnectivityType.Ethernet, wifi ? "WIFI" : "ETHERNET", true);
            }
        }
    }
}

namespace Android.Database
{
    public interface ICursor
    {
        int GetColumnIndex(string columnName);

        bool MoveToFirst();

        string GetString(int columnIndex);

        void Close();
    }
}

namespace Android.Provider
{
    public static class DocumentsContract
    {
        public static class Document
        {
            public const string ColumnDisplayName = "_display_name";
        }
    }

    public static class MediaStore
    {
        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");

                /// <summary>Saves the bitmap as a picture in the public Pictures folder and gives its uri (null if it cannot be written).</summary>
                public static string InsertImage(ContentResolver cr, Android.Graphics.Bitmap source, string title, string description)
                {
                    if (source == null)
                    {
                        return null;
                    }

                    var folder = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).AbsolutePath;
                    var path = System.IO.Path.Combine(folder, (title ?? DateTime.Now.Ticks.ToString()) + ".png");
                    using (var stream = System.IO.File.Create(path))
                    {
                        source.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
                    }

                    // This gives a file uri for the saved path and ignores the description,
                    // whereas Android stores the image in the media store and returns a content
                    // uri.
                    return Android.Net.Uri.FromFile(new Java.IO.File(path)).ToString();
                }

                public static class InterfaceConsts
                {
                    public const string Data = "_data";
                }
            }
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2,
        Alarm = 4
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            return Android.Net.Uri.Parse("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound");
        }
    }
}
