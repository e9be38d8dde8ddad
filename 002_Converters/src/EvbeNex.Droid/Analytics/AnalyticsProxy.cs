/*
 * Implements IAnalyticsService by passing each call unchanged to a GoogleAnalytics instance.
 * Initialize must run first, because it creates and initializes that instance. Until then _google
 * is null, so any LogEvent overload would throw NullReferenceException.
 */
using System.Collections.Generic;
using EvbeNex.Core.ViewModels.Analytics;

namespace EvbeNex.Droid.Analytics
{
    public class AnalyticsProxy : IAnalyticsService
    {
        private IAnalyticsService _google;

        public void Initialize()
        {
            _google = new GoogleAnalytics();
            _google.Initialize();
        }

        public void LogEvent(string eventID)
        {
            _google.LogEvent(eventID);
        }

        public void LogEvent(string eventID, string paramName, string value)
        {
            _google.LogEvent(eventID, paramName, value);
        }

        public void LogEvent(string eventID, IDictionary<string, string> parameters)
        {
            _google.LogEvent(eventID, parameters);
        }
    }
}
