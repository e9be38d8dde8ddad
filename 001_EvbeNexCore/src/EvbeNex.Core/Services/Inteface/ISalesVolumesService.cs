/*
 * Async sales-volume queries over the SalesVolumes models: a current-year total, detail and
 * per-customer lists that share one SalesVolumeFilter type, and a current-year total narrowed to
 * one customer info id.
 */
using EvbeNex.Shared.Models.SalesVolumes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface ISalesVolumesService
    {
        Task<SalesVolumeTotal> GetSalesVolumeTotalOfCurrentYear();
        Task<SalesVolumeDetails> GetSalesVolumesByFilter(SalesVolumeFilter filterData);
        Task<List<CustomerInfoSalesVolume>> GetCustomerInfoSalesVolumeByFilter(SalesVolumeFilter filterData);
        Task<SalesVolumeTotal> GetCustomerInfoLatestSalesVolumeOfCurrentYear(Guid customerInfoId);
    }
}
