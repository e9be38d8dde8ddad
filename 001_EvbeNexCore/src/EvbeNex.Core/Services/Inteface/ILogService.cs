/*
 * Sends the log files named by path; the task yields a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvbeNex.Core.Services.Inteface
{
    public interface ILogService
    {
        Task<bool> SendLogs(List<string> filePaths);
    }
}
