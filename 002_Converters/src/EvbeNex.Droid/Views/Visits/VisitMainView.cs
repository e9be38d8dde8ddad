using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The visit dashboard: the next visits, my reports and the reports received, with their counters.
    /// </summary>
    public class VisitMainView : DetailView
    {
        protected override int LayoutId => Resource.Layout.VisitMainView;
    }
}
