using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The form that creates or edits a visit.
    /// </summary>
    public class CreateVisitView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.CreateVisitView;
    }
}
