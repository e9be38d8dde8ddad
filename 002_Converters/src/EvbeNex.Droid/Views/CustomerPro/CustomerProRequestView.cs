using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.CustomerPro
{
    /// <summary>The Customer tab of a user who is not yet a Pro customer: what Pro is, and contacting EvbeNex.</summary>
    public class CustomerProRequestView : DetailView
    {
        protected override int LayoutId => Resource.Layout.CustomerProRequestView;
    }
}
