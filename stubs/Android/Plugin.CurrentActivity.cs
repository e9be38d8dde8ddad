// Stand-in for Plugin.CurrentActivity: the activity in front (set as activities resume).
namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Android.App.Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        private class CurrentActivityImplementation : ICurrentActivity
        {
            /// <summary>
            /// Unlike the plugin, nothing here sets this as activities resume; callers assign it.
            /// </summary>
            public Android.App.Activity Activity { get; set; }
        }
    }
}
