namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the about screen
    /// </summary>
    public class AboutApiConfig
    {
        private const string Base = "api/about/";

        public string GetAboutInfo => Base + "getaboutinfo";
    }
}
