/*
 * Looks up the factories for one customer code id, as a ResponseMessage-wrapped list.
 */
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IFactoryService
    {
        Task<ResponseMessage<List<FactoryDto>>> GetFactoriesBasedOnCustomerCodeId(Guid customerCodeId);
    }
}
