using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.CustomerPro
{
    /// <summary>The business-info notifications (promotions) of a Pro customer.</summary>
    public class BusinessInfoNotificationsView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.BusinessInfoNotificationsView;
    }
}
