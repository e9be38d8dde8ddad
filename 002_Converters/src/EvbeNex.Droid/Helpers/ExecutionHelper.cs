/*
 * Keeps shared references to the current activity and asset manager, and runs an action after a
 * delay.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.Res;

namespace EvbeNex.Droid.Helpers
{
    public static class ExecutionHelper
    {
        public static Activity CurrentActivity { get; set; }

        public static AssetManager Assets { get; set; }

        /// <summary>
        /// Returns to the caller at once. After offset milliseconds the action runs, on the
        /// caller's synchronization context if one exists.
        /// </summary>
        public static async void ExecuteWithOffset(Action action, int offset)
        {
            await Task.Delay(offset);
            action.Invoke();
        }
    }
}
