namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for delivery addresses
    /// </summary>
    public class ShippingAddressApiConfig
    {
        private const string Base = "api/shippingaddress/";

        public string GetAddresses => Base + "getaddresses";
        public string AddAddress => Base + "addaddress?address={0}";
        public string RemoveAddress => Base + "removeaddress?addressid={0}";
    }
}
