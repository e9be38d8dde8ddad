/*
 * Persists the app's settings as one JSON document in a file under its own folder, using the
 * MvvmCross file store. The AppData property reads and parses the file on every access, and each
 * Update or Clear method is a read-modify-write: it fetches a fresh AppData, changes one part and
 * writes the whole object back through SaveData. Reads and writes are serialized by a static lock
 * shared by every instance. Initialize is separate and only recovers CurrentLanguage from an
 * XML-formatted file or resource.
 */
namespace EvbeNex.Core.Models
{
    using Newtonsoft.Json;
    using EvbeNex.Shared.Enums;
    using EvbeNex.Shared.Models;
    using MvvmCross.Base;
    using MvvmCross.Plugin.File;
    using System.Collections.Generic;
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml.Linq;

    /// <summary>
    /// This class use to save and load app setting
    /// </summary>
    public class AppDataLoader : IAppDataLoader
    {
        private readonly IMvxFileStore _fileStore;

        private readonly IMvxResourceLoader _resourceLoader;

        private const string SettingFile = "AppData.json";
        private const string SettingFolder = "EvbeNexAppSetting";

        /// <summary>
        /// Using for a lock thread
        /// </summary>
        private static readonly object LockObject = new object();

        private readonly string _filePath;

        public LanguageType CurrentLanguage { get; private set; }

        public AppDataLoader(IMvxFileStore fileStore, IMvxResourceLoader resourceLoader)
        {
            _resourceLoader = resourceLoader;
            _fileStore = fileStore;
            // The path is built once and used by every JSON read and write; creating the folder
            // here lets the first WriteFile into it succeed.
            _filePath = _fileStore.PathCombine(SettingFolder, SettingFile);
            _fileStore.EnsureFolderExists(SettingFolder);
        }

        #region / || IAppDataLoader implementation

        /// <summary>
        /// Returns a new object on each access, so changes made to it stay in memory until it is
        /// passed to SaveData. A missing file, a blank file or JSON that fails to parse all end up
        /// as a default AppData, never null.
        /// </summary>
        public AppData AppData
        {
            get
            {
                AppData appData = null;
                lock (LockObject)
                {
                    // Reading inside the same static lock as SaveData keeps a read from
                    // overlapping a write made through any AppDataLoader.
                    if (_fileStore.TryReadTextFile(_filePath, out var appDataJson) && !string.IsNullOrWhiteSpace(appDataJson))
                    {
                        try
                        {
                            appData = JsonConvert.DeserializeObject<AppData>(appDataJson);
                        }
                        catch
                        {
                            // unable to deserialize previous json, e.g. after a new version has added
                            // something completely new. We should ignore it and move on
                            // (next save operation will use the updated object)
                        }
                    }
                }

                return appData ?? new AppData();
            }
        }

        /// <summary>
        /// Overwrites the whole file with the serialized object, so every field of appData is saved
        /// in whatever state it has now.
        /// </summary>
        public void SaveData(AppData appData)
        {
            lock (LockObject)
            {
                // serialize data and save it in app setting file
                _fileStore.WriteFile(_filePath, JsonConvert.SerializeObject(appData));
            }
        }

        /// <summary>
        /// Clears the sign-in fields (token, user, device id, username) in one save and leaves the
        /// other settings as they were.
        /// </summary>
        public void ClearAccountData()
        {
            AppData appData = AppData;
            appData.Token = null;
            appData.CurrentUser = null;
            appData.DeviceId = null;
            appData.Username = null;
            SaveData(appData);
        }

        public void ClearNotificationData()
        {
            AppData appData = AppData;
            appData.RemoteNotificationData = null;
            SaveData(appData);
        }

        /// <summary>
        /// Uses an empty string rather than null as the cleared value.
        /// </summary>
        public void ClearUniversalLinkData()
        {
            AppData appData = AppData;
            appData.UniversalUrl = string.Empty;
            SaveData(appData);
        }

        public void UpdateCurrentUser(UserDto currentUser)
        {
            AppData appData = AppData;
            appData.CurrentUser = currentUser;
            SaveData(appData);
        }

        /// <summary>
        /// Sets the in-memory CurrentLanguage as well as the stored one, so the property matches
        /// without another Initialize.
        /// </summary>
        public void UpdateLanguage(LanguageType locale)
        {
            CurrentLanguage = locale;
            AppData appData = AppData;
            appData.CurrentLanguage = locale;
            SaveData(appData);
        }

        public void UpdateCountry(Country country)
        {
            AppData appData = AppData;
            appData.Country = country;
            SaveData(appData);
        }

        public void UpdateAppVersion(string version)
        {
            AppData appData = AppData;
            appData.AppVersion = version;
            SaveData(appData);
        }

        public void UpdateDeviceId(string id)
        {
            var appData = AppData;
            appData.DeviceId = id;
            SaveData(appData);
        }

        public void UpdateLoginData(string username, string password)
        {
            AppData appData = AppData;
            appData.Username = username;
            SaveData(appData);
        }

        public void UpdateTokenData(string token)
        {
            AppData appData = AppData;
            appData.Token = token;
            SaveData(appData);
        }

        public void UpdateAboutInformation(AboutInformation latestAbout)
        {
            AppData appData = AppData;
            appData.AboutInformation = latestAbout;
            SaveData(appData);
        }

        public void UpdateOrder(OrderModel orderModel)
        {
            AppData appData = AppData;
            appData.OrderModel = orderModel;
            SaveData(appData);
        }

        #endregion / IAppDataLoader implementation

        /// <summary>
        /// Take app setting and load to app
        /// </summary>
        public void Initialize()
        {
            // Without a file, Initialize returns early and CurrentLanguage keeps its default
            // value.
            if (!_fileStore.Exists(SettingFile))
            {
                return;
            }

            lock (LockObject)
            {
                // LoadFrom runs as the reader callback; if reading the file fails, the same name
                // is tried as a bundled resource stream, which is also parsed by LoadFrom.
                if (!_fileStore.TryReadBinaryFile(SettingFile, LoadFrom))
                {
                    _resourceLoader.GetResourceStream(SettingFile, inputStream => { LoadFrom(inputStream); });
                }
            }
        }

        /// <summary>
        /// Keeps a most-recent-first list per search type and ignores blank keywords. Example: with
        /// [a, b, c] and keyword b, b is removed and reinserted at the front, giving [b, a, c], so
        /// a repeated keyword moves to the front instead of being added twice.
        /// </summary>
        public void UpdateHistorySearch(string keyword, SearchType searchType)
        {
            if (string.IsNullOrWhiteSpace(keyword))
            {
                return;
            }

            var appData = AppData;
            var searches = searchType == SearchType.News ? appData.RecentNewsSearches : appData.RecentProductSearches;
            if (searches.Any())
            {
                if (searches.Contains(keyword))
                {
                    searches.Remove(keyword);
                }
                searches.Insert(0, keyword);

                // Trims the tail so the list holds at most MaxHistorySearchNumber entries; when
                // the count equals the limit nothing is removed. For example, with a limit of N
                // and N + 1 entries after the insert, the single oldest entry is dropped.
                if (searches.Count >= ConstVariables.MaxHistorySearchNumber)
                {
                    // recent search should save maximum 4 data
                    searches.RemoveRange(ConstVariables.MaxHistorySearchNumber, searches.Count - ConstVariables.MaxHistorySearchNumber);
                }
            }
            else
            {
                // An empty list just takes the keyword as its only entry.
                searches.Add(keyword);
            }

            SaveData(appData);
        }

        public void SaveNotificationData(NotificationInfoDto notificationData)
        {
            AppData appData = AppData;
            // Copies each field into a new NotificationInfoDto, so the stored value is not the
            // caller's instance.
            appData.RemoteNotificationData = new NotificationInfoDto()
            {
                Title = notificationData.Title,
                Alert = notificationData.Alert,
                Category = notificationData.Category,
                TargetId = notificationData.TargetId,
                TargetString = notificationData.TargetString,
                TopicId = notificationData.TopicId,
                Status = notificationData.Status,
                Language = notificationData.Language
            };
            SaveData(appData);
        }

        /// <summary>
        /// For older app versions that had a binary format and therefore re-used .json
        /// we read the XML stream instead...
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        private bool LoadFrom(Stream inputStream)
        {
            // Reads the stream as XML and deserializes the root element into AppData with
            // XmlSerializer. Only CurrentLanguage is taken from the result and the rest is
            // discarded. A document without a root returns false.
            var document = XDocument.Load(inputStream);
            if (document.Root == null)
            {
                return false;
            }

            using (var reader = document.Root.CreateReader())
            {
                var data = (AppData)new XmlSerializer(typeof(AppData)).Deserialize(reader);
                CurrentLanguage = data.CurrentLanguage;
            }

            return true;
        }
    }

}
