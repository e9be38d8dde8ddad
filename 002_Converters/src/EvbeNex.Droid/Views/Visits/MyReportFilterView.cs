using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The filter of my reports: start date, customer, type of visit and status.
    /// </summary>
    public class MyReportFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.MyReportFilterView;
    }
}
