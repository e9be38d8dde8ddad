using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.MyCustomer
{
    /// <summary>
    /// A customer with its invoice data, farms and dealers, and sales volume.
    /// </summary>
    public class MyCustomerDetailView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.MyCustomerDetailView;
    }
}
