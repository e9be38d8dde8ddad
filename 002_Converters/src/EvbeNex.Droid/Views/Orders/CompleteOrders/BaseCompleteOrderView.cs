using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Orders.CompleteOrders
{
    /// <summary>Completing an order: its factory, delivery address, items and note, then sending it.</summary>
    public abstract class BaseCompleteOrderView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.CompleteOrderView;
    }

    /// <summary>
    /// Both variants add nothing. They share this layout and differ only by type.
    /// </summary>
    public class VietCompleteOrderView : BaseCompleteOrderView
    {
    }

    public class CamCompleteOrderView : BaseCompleteOrderView
    {
    }
}
