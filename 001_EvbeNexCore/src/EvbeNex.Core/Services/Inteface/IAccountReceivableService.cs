/*
 * Fetches account receivable details as a list. One call takes no arguments; the other returns a
 * page chosen by pro user id, start offset and count.
 */
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IAccountReceivableService
    {
        Task<List<AccountReceivableDetails>> GetAccountReceivableDetails();
        Task<List<AccountReceivableDetails>> GetAccountReceivableByRange(Guid proUserId, int from, int count);
    }
}
