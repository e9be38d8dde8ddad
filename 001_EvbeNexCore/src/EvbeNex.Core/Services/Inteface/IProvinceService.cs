/*
 * Async lookup contract for Location records, either a single one by Guid or the whole list in one
 * call.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using EvbeNex.Shared.Models;
namespace EvbeNex.Core.Services.Inteface
{
    public interface IProvinceService
    {
        Task<Location> GetById(Guid id);
        Task<List<Location>> GetAll();
    }
}
