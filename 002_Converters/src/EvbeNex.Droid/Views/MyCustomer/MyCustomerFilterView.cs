using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.MyCustomer
{
    /// <summary>
    /// The filter of my customers: kind of customer and information.
    /// </summary>
    public class MyCustomerFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.MyCustomerFilterView;
    }
}
