using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.MyCustomer
{
    /// <summary>
    /// The sales staff's customers, their counts and this year's sales volume.
    /// </summary>
    public class MyCustomerListView : DetailView
    {
        protected override int LayoutId => Resource.Layout.MyCustomerListView;
    }
}
