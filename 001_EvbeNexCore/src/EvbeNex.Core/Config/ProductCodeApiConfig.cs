namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for product codes and their prices
    /// </summary>
    public class ProductCodeApiConfig
    {
        private const string Base = "api/productcode/";

        public string SearchProductCodes => Base + "searchproductcodes?code={0}&customercodeid={1}";
        public string GetProductCodesByProductId => Base + "getproductcodesbyproductid?productid={0}&customercodeid={1}";
        public string GetUnSupportedProductCodesByCustomerCode => Base + "getunsupportedproductcodesbycustomercode?customercodeid={0}";
        public string GetProductCodePriceDto => Base + "getproductcodepricedto?customercode={0}&factoryid={1}";
    }
}
