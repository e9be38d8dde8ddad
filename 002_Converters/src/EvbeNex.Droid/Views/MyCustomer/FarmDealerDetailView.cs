using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.MyCustomer
{
    /// <summary>
    /// A farm or dealer (customer code) of a customer.
    /// </summary>
    public class FarmDealerDetailView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.FarmDealerDetailView;
    }
}
