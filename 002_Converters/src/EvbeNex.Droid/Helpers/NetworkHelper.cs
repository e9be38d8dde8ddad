/*
 * Reports network availability from the ConnectivityManager's active network. The result is true
 * when that network exists and is connected or still connecting, and false when there is none.
 */
using Android.App;
using Android.Content;
using Android.Net;

namespace EvbeNex.Droid.Helpers
{
    public class NetworkHelper : EvbeNex.Core.Helpers.Interface.INetworkHelper
    {
        public bool IsConnected
        {
            get
            {
                var connectivityManager =
                    (ConnectivityManager) Application.Context.GetSystemService(Context.ConnectivityService);
                var activeConnection = connectivityManager.ActiveNetworkInfo;
                return (activeConnection != null) && activeConnection.IsConnectedOrConnecting;
            }
        }
    }
}
