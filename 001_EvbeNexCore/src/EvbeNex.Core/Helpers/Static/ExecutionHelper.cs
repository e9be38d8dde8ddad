/*
 * Runs an action once after a delay of offset milliseconds; callers cannot await completion.
 */
using System;
using System.Threading.Tasks;

namespace EvbeNex.Core.Helpers.Static
{
    public static class ExecutionHelper
    {
        public static async void ExecuteWithOffset(Action action, int offset)
        {
            await Task.Delay(offset);
            action.Invoke();
        }
    }
}
