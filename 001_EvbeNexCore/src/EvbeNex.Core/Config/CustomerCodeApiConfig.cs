namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the customer codes of a user
    /// </summary>
    public class CustomerCodeApiConfig
    {
        private const string Base = "api/customercode/";

        public string GetCustomerCodesOfUser => Base + "getcustomercodesofuser";
        public string GetCustomerCodesOfUserIncludingArchival => Base + "getcustomercodesofuserincludingarchival";
    }
}
