/*
 * Fetches about-screen information as the type UpdateAboutScreenInformation accepts.
 */
using System.Threading.Tasks;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Services.Inteface
{
    public interface IAboutService
    {
        Task<AboutInformation> GetAboutScreenInfo();
    }
}
