/*
 * Holds named constants used as keys into the locale texts that the app's resources hold, each
 * value being identical to its name.
 */
namespace EvbeNex.Core.Resources.App
{
    /// <summary>
    /// Keys of the locale texts, named after the texts of the app's resources
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Month keys run from Jan to Dec and quarter keys from Quarter1 to Quarter4; they are
        /// listed alphabetically, not in calendar order. A key missing from the resources shows up
        /// only when it is looked up.
        /// </summary>
        public const string Apr = "Apr";
        public const string Aug = "Aug";
        public const string Dec = "Dec";
        public const string Display = "Display";
        public const string Feb = "Feb";
        public const string FilterByCustomerCode = "FilterByCustomerCode";
        public const string FilterReset = "FilterReset";
        public const string FromDate = "FromDate";
        public const string FromToDate = "FromToDate";
        public const string Jan = "Jan";
        public const string Jul = "Jul";
        public const string Jun = "Jun";
        public const string Mar = "Mar";
        public const string May = "May";
        public const string Nov = "Nov";
        public const string Oct = "Oct";
        public const string Quarter1 = "Quarter1";
        public const string Quarter2 = "Quarter2";
        public const string Quarter3 = "Quarter3";
        public const string Quarter4 = "Quarter4";
        public const string SalesVolumesQuantity = "SalesVolumesQuantity";
        public const string Sep = "Sep";
        public const string ToDate = "ToDate";
        public const string Year = "Year";
    }
}
