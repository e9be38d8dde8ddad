using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// A visit with its report, feedback and attachments, and the buttons of its status.
    /// </summary>
    public class VisitDetailView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.VisitDetailView;
    }
}
