using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// My reports with their status counters and filter.
    /// </summary>
    public class MyReportListView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.MyReportListView;
    }
}
