using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The filter of the received reports: start date, customer, type of visit, status and salesman.
    /// </summary>
    public class MyReceivedReportFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.MyReceivedReportFilterView;
    }
}
