/*
 * Holds shared constants for the app: page sizes for lazy loading, click and search delays in
 * milliseconds, date and time format strings, input validation regexes, store links and order
 * limits. The class is partial, and the login and registration strings are in another part. Most
 * members are compile-time consts. ShareUrlTemplate, however, is a mutable static, and
 * RemoteNotificationTitle is translated once, when the type is first initialized, so it keeps the
 * language that was active at that moment.
 */
using I18NPortable;

namespace EvbeNex.Core
{
    public static partial class ConstVariables
    {
        public const string InitialAppVersion = "1.4";
        public const string CurrentAppVersion = "2.1.6";

        public const int MaxItemPerRequest = 10;

        public const int ServiceTimeOut = 30;
        public const string ContentType = "application/json";


        //Big Data
        public const int NumberOfProductItemsPerLoad = 10;
        public const int NumberOfNewsItemsPerLoad = 10;
        public const int NumberOfSearchItemsPerLoad = 15;
        public const int NumberOfOrderUpdatesItemPerLoad = 15;
        public const int NumberOfEinvoiceItemsPerLoad = 15;

        // Limit clicks at dashboard menu icons (miliseconds)
        public const int MenuClickLockTime = 500;

        //  Limit clicks (miliseconds)
        public const int LockKeyInterval = 300;

        // 3 seconds for toast show
        public const int TimeToastShow = 3000;

        //  History and dashboard search textbox
        public const int MaxHistorySearchNumber = 4;
        public const int SearchItemDelay = 800;
        public const int MinCharactersToSearchCodes = 2;

        //  String variables
        public const char Comma = ',';

        public const string AppName = "Evbenex";

        // Log Folder name
        public const string LogFolder = "EvbenexLogs";

        // Date variables
        public const string DayMonthFormat = "dd/MM";

        /// <summary>
        /// The placeholders {0} and {1} have no separator between them; for example, string.Format
        /// with "news", "vi", "123" gives ".../applinks/newsvi/123".
        /// </summary>
        public static string ShareUrlTemplate = "https://cms.feedapp.example/applinks/{0}{1}/{2}"; //{contentType}/{language}/{contentId}

        public const string DateTimePickerMonthYearFormat = "MM/yyyy";

        public const string DateFormat = "dd/MM/yyyy";

        /// <summary>
        /// A tab character separates date and time here, while DateTimeFormatShort uses three
        /// spaces.
        /// </summary>
        public const string DateTimeFormat = "dd/MM/yyyy\t HH:mm";

        public const string DateTimeFormatShort = "dd/MM/yyyy   HH:mm";

        /// <summary>
        /// This format has no separators, hh is a 12-hour clock hour and fff adds milliseconds, so
        /// morning and afternoon times with the same clock reading give the same hour digits.
        /// </summary>
        public const string DateTimeMinuteFormat = "ddMMyyyyhhmmfff";

        /// <summary>
        /// The colon is escaped because TimeSpan custom formats require literal characters to be
        /// escaped; 2 minutes 5 seconds formats as "02:05".
        /// </summary>
        public const string MinuteFormat = @"mm\:ss";

        // Int variables
        public const int One = 1;
        public const int Twelve = 12;
        public const int FirstDateOfJanuary = 1;
        public const int LastDateOfDecember = 31;

        // Tutorial constants
        public const int TutorialTitleMaxLines = 3;
        public const int NumberOfTutorialItemsPerLoad = 10;
        public const string NewsWarning = "cảnh báo";

        // Notification Keys
        public const string NotificationIdKey = "RemoteNotificationIdKey";
        public const string NotificationCategoryKey = "RemoteNotificationCategoryKey";
        public const string NotificationDataObjectKey = "RemoteNotificationDataObjectKey";

        /// <summary>
        /// This is evaluated once in the static initializer, not on each read, so later language
        /// changes do not update it.
        /// </summary>
        public static readonly string RemoteNotificationTitle = "RemoteNotificationTitle".Translate();

        // Device Types
        public const string AndroidDeviceName = "Android phone";
        public const string iOSDeviceName = "IPhone";

        // GCM Google, Identified Sender Id
        public const string GcmSenderIdIdentify = "dehuesgcm";

        public const string SenderId = "YOUR_FCM_SENDER_ID";

        public const string FcmPrefixKey = "gcm.notification.";

        // Image Uploading
        public const int UploadImageMaxSize = 1024;

        // Phone number input
        public const string PhoneRegex = @"^([+]?)\d{9,15}$";

        // Personal Indetification Number
        public const string CityzenIdRegex = @"^[\d]*$";

        // Login
        public const string UsernameRegex = @"^(?=.{6,20}$)(?![_.])(?!.*[_.]{2})(?=(?:.*[a-zA-Z]){1})[a-zA-Z0-9._]+(?<![_.])$";
        /// <summary>
        /// A password must be 6 to 20 characters from the listed set and contain at least one
        /// digit, one lowercase letter and one uppercase letter.
        /// </summary>
        public const string PasswordRegex = @"^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])[a-zA-Z0-9!@#$%^&*()_+\-=\[\]{};':\\|,.<>\/?]{6,20}$";
        public const string VerificationCodeRegex = @"^[0-9]{6}$";

        //Registration
        public const int MaxAddressLength = 199;
        public const int MaxFarmInfoLength = 49;

        //  Application Link
        public const string EvbenexAndroidAppLink = "https://play.google.com/store/apps/details?id=evbenex.droidapp";
        public const string EvbenexIosAppLink = "https://itunes.apple.com/US/app/id1217731000";

        //  Webview
        public const int MaxQuoteLength = 500;
        public const string HtmlWrapTextPrefix = "<div style='word-wrap: break-word; width: {0}px;'>"; // Format to input view width
        public const string HtmlWrapTextSuffix = "</div>";

        // CameraForm
        public const int LogoImgHeight = 100;
        public const int LogoImgWidth = 184;

        // AdvertisementForm
        public const string ImageUrlRegex = @"^.*(.jpg|.png|.gif|.jpeg)$";

        //  Order places new
        public const int MaxOrderQuantity = 999999;
        public const int MaxFullNameLength = 40;
        public const int MaxOrderAddressLength = 200;
        public const int MaxOrderNoteLength = 1000;
        public const int ExtraEstimatedDeliveredDayAmount = 1;
        /// <summary>
        /// Tons are multiplied by 1000 to get kilograms (2.5 t gives 2500 kg), and KgToTonRate
        /// reverses that.
        /// </summary>
        public const int TonToKgRate = 1000;
        public const double KgToTonRate = 0.001;
        public const int DefaultProductOrderQuantity = 0;
        public const char Splash = '/';
        public const string Other = "Khác";
        public const int All = 0;
        public const string AllText = "Tất cả";

        // Visit
        public const int NumberOfVisitItemsPerLoad = 10;
        /// <summary>
        /// 900.0/1000 is 0.9, so this value is in seconds, unlike the millisecond delays above.
        /// </summary>
        public const double WaitingTimeBeforSearch = 900.0/1000; //900 milisecond
    }
}
