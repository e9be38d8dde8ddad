namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the app log files
    /// </summary>
    public class LogApiConfig
    {
        private const string Base = "api/log/";

        public string SendLogs => Base + "sendlogs";
    }
}
