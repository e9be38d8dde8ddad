/*
 * Lists the user's customer codes in two ways: wrapped in a ResponseMessage, or as a bare list
 * that includes archival codes.
 */
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface ICustomerCodeService
    {
        Task<ResponseMessage<List<BaseCustomerCodeDto>>> GetCustomerCodesOfUser();
        Task<List<BaseCustomerCodeDto>> GetCustomerCodesOfUserIncludingArchival();
    }
}
