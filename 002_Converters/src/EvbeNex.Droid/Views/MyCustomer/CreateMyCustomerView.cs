using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.MyCustomer
{
    /// <summary>
    /// The form that creates or edits a potential customer, with its brand and tags.
    /// </summary>
    public class CreateMyCustomerView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.CreateMyCustomerView;
    }
}
