namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for provinces (locations)
    /// </summary>
    public class ProvinceApiConfig
    {
        private const string Base = "api/province/";

        public string Get => Base + "get?id={0}";
        public string GetAll => Base + "getall";
    }
}
