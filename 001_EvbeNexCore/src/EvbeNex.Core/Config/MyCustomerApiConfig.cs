/*
 * Holds the relative urls of the endpoints for a sales staff's own customers, each made by putting
 * a route after one shared prefix. Each {n} is a format slot that the caller fills in order.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for the customers of a sales staff
    /// </summary>
    public class MyCustomerApiConfig
    {
        private const string Base = "api/mycustomer/";

        /// <summary>
        /// One slot, {0}, which holds the offset to start the list from.
        /// </summary>
        public string GetMyCustomerList => Base + "getmycustomerlist?offset={0}";
        public string SaveMyCustomer => Base + "savemycustomer";
        public string DeletePotentialCustomer => Base + "deletepotentialcustomer?customerid={0}";
        public string GetMyCustomerInfo => Base + "getmycustomerinfo?customerid={0}";
        /// <summary>
        /// Two slots: {0} is the name or code to look for, and {1} is the manager flag.
        /// </summary>
        public string SearchMyCustomer => Base + "searchmycustomer?nameorcode={0}&ismanager={1}";
        public string GetBrandsOfSaleStaff => Base + "getbrandsofsalestaff";
        public string GetAllTags => Base + "getalltags";
        public string GetAllCustomersOfSalesStaff => Base + "getallcustomersofsalesstaff";
    }
}
