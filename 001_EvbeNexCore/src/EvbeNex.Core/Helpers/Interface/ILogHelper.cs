/*
 * Records exceptions or text messages; SendLogs takes no arguments and returns nothing.
 */
using System;

namespace EvbeNex.Core.Helpers.Interface
{
    public interface ILogHelper
    {
        void Log(Exception exception);
        void Log(string message);
        void SendLogs();
    }
}
