using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The manager's answer to a report: approve or reject, with a comment.
    /// </summary>
    public class ReportResponseView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.ReportResponseView;
    }
}
