/*
 * Fetches the notification categories available to a pro customer, wrapped in a ResponseMessage,
 * plus the customer code discount details list.
 */
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IProCustomerService
    {
        Task<ResponseMessage<ProCustomerNotificationCategoriesDto>> GetAvailableNotificationCategories();
        Task<List<CustomerCodeDiscountDetailsDto>> GetCustomerCodeDiscountDetails();
    }
}
