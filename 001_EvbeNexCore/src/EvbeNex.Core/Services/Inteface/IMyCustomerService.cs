/*
 * Customer management for sales staff. GetMyCustomerListFirst and GetMyCustomerListNext both take
 * a MyCustomerFilterResponse and yield only a bool. The other calls save customers, delete
 * potential customers, fetch one customer, search by name or code with a manager flag, and list
 * the staff's brands, tags and customers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IMyCustomerService
    {
        Task<bool> GetMyCustomerListFirst(MyCustomerFilterResponse filterRespones);
        Task<bool> GetMyCustomerListNext(MyCustomerFilterResponse filterRespones);
        Task<SaveMyCustomerStatus> SaveMyCustomer(CustomerInfoDto customerInfo);
        Task<DeleteCustomerStatus> DeletePotentialCustomer(Guid customerId);
        Task<CustomerInfoDto> GetCustomerInfo(Guid customerId);
        Task<List<ShortCustomer>> SearchCustomers(string nameOrCode, bool isManager);
        Task<List<Brand>> GetBrandsOfSaleStaff();
        Task<List<string>> GetAllAvailableTags();
        Task<List<BaseCustomerInfoDto>> GetAllCustomersOfCurrentSalesStaff();
    }
}
