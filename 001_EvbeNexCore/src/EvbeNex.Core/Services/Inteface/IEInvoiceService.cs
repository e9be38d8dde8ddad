/*
 * Fetches a page of e-invoices for a pro user by start offset and count.
 */
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IEInvoiceService
    {
        Task<List<EInvoiceDto>> GetEInvoiceByRange(Guid proUserId, int from, int count);
    }
}
