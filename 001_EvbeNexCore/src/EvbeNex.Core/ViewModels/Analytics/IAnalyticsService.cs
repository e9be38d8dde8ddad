using System.Collections.Generic;

namespace EvbeNex.Core.ViewModels.Analytics
{
    /// <summary>
    /// Records events by ID; the three LogEvent overloads carry no parameters, one name-value pair,
    /// or a dictionary of string pairs.
    /// </summary>
    public interface IAnalyticsService
    {
        void Initialize();
        void LogEvent(string eventID);
        void LogEvent(string eventID, string paramName, string value);
        void LogEvent(string eventID, IDictionary<string, string> parameters);
    }
}
