using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.CustomerPro
{
    /// <summary>A promotion or business-info notice: its text, its attached files and the confirmation that they were received.</summary>
    public class PromotionDetailView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.PromotionDetailView;
    }
}
