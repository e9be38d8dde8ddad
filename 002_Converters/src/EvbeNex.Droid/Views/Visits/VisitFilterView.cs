using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The filter of the visit list: start date, customer and type of visit.
    /// </summary>
    public class VisitFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.VisitFilterView;
    }
}
