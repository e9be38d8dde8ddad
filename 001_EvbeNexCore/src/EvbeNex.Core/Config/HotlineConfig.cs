namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the hotline
    /// </summary>
    public class HotlineConfig
    {
        private const string Base = "api/hotline/";

        public string GetHotlineNumber => Base + "gethotlinenumber";
    }
}
