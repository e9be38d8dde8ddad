namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the Pro-customer dashboard
    /// </summary>
    public class ProCustomerApiConfig
    {
        private const string Base = "api/procustomer/";

        public string GetAvailableNotificationCategories => Base + "getavailablenotificationcategories";
        public string GetCustomerCodeDiscountDetailsList => Base + "getcustomercodediscountdetailslist";
    }
}
