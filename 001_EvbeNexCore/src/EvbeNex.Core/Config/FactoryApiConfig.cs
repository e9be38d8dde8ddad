namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for factories (taking areas)
    /// </summary>
    public class FactoryApiConfig
    {
        private const string Base = "api/factory/";

        public string GetFactoriesBasedOnCustomerCodeId => Base + "getfactoriesbasedoncustomercodeid?customercodeid={0}";
    }
}
