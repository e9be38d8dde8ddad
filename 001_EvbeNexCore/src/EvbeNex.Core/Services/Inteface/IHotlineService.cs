/*
 * Fetches the hotline number as a string, asynchronously.
 */
using EvbeNex.Core.Models;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IHotlineService
    {
        Task<string> GetHotlineNumber();
    }
}
