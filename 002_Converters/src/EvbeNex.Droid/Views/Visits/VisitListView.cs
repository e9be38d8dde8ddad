using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The visits to come that have no report yet, with their filter.
    /// </summary>
    public class VisitListView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.VisitListView;
    }
}
