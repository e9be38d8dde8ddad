using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The reports a manager received, with their status counters and filter.
    /// </summary>
    public class MyReceivedReportListView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.MyReceivedReportListView;
    }
}
