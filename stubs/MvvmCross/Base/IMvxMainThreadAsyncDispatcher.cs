// Stand-in for MvvmCross (core): the main-thread dispatcher; this machine has no UI thread, so it runs the action inline.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
    }

    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            try
            {
                action();
            }
            catch (Exception e) when (maskExceptions)
            {
                Console.WriteLine($"[MvvmCross] Exception masked on main thread: {e.Message}");
            }

            return Task.CompletedTask;
        }
    }
}
