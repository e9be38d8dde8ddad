/*
 * Sends analytics events to Firebase Analytics on Android and turns string parameters into an
 * Android Bundle. Initialize must run first, since every LogEvent uses the instance it stores.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using EvbeNex.Core.ViewModels.Analytics;
using Firebase.Analytics;

namespace EvbeNex.Droid.Analytics
{
    public class GoogleAnalytics : IAnalyticsService
    {
        private FirebaseAnalytics _firebaseAnalytics;

        public void Initialize()
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(Application.Context);
        }

        public void LogEvent(string eventID)
        {
            // A null bundle logs the event with no parameters.
            _firebaseAnalytics.LogEvent(eventID, null);
        }

        public void LogEvent(string eventID, string paramName, string value)
        {
            LogEvent(eventID, new Dictionary<string, string> { { paramName, value } });
        }

        public void LogEvent(string eventID, IDictionary<string, string> parameters)
        {
            var bundle = new Bundle();
            // A null dictionary throws here, and an empty one logs the event with an empty bundle.
            foreach (var parameter in parameters)
            {
                bundle.PutString(parameter.Key, parameter.Value);
            }

            _firebaseAnalytics.LogEvent(eventID, bundle);
        }
    }
}
