/*
 * Holds the relative urls of the sales volume endpoints, each made by putting a route after one
 * shared prefix. Only the last route takes a slot.
 */
namespace EvbeNex.Core.Config
{
    /// <summary>
    /// Relative urls of the web api for sales volumes
    /// </summary>
    public class SalesVolumesApiConfig
    {
        private const string Base = "api/salesvolumes/";

        public string GetSalesVolumeDetailsForCustomer => Base + "getsalesvolumedetailsforcustomer";
        public string GetSalesVolumeDetailsForSales => Base + "getsalesvolumedetailsforsales";
        public string GetSalesVolumesByCustomerInfo => Base + "getsalesvolumesbycustomerinfo";
        public string GetSalesVolumeTotalOfCurrentYear => Base + "getsalesvolumetotalofcurrentyear";
        /// <summary>
        /// One slot, the customer info id.
        /// </summary>
        public string GetCustomerInfoLatestSalesVolumeOfCurrentYear => Base + "getcustomerinfolatestsalesvolumeofcurrentyear?customerinfoid={0}";
    }
}
