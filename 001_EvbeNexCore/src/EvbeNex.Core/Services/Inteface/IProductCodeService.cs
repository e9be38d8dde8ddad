/*
 * Declares asynchronous product code queries that search by code text or by product id, each
 * taking a customer code id. Two further calls return ResponseMessage wrappers: one lists
 * unsupported codes for a customer, and one prices codes for a factory.
 */
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IProductCodeService
    {
        Task<List<ProductCodeDto>> SearchProductCode(string code, Guid customerCodeId);
        Task<List<ProductCodeDto>> GetProductCodesByProductId(Guid productId, Guid customerCodeId);
        Task<ResponseMessage<IEnumerable<string>>> GetUnSupportedProductCodesByCustomer(Guid customerCodeId, IEnumerable<string> productCodes);
        Task<ResponseMessage<ProductCodePriceDto>> GetProductCodePriceDto(IEnumerable<Guid> productCodeIds, string customerCode, Guid factoryId);
    }
}
