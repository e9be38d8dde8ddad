using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.CustomerPro
{
    /// <summary>The e-invoices of a Pro customer.</summary>
    public class EInvoiceNotificationsView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.EInvoiceNotificationsView;
    }
}
