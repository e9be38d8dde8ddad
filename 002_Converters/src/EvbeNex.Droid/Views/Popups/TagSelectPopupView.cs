using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Popups
{
    /// <summary>
    /// The tags to pick for a customer.
    /// </summary>
    public class TagSelectPopupView : BasePartialWidthPopupView
    {
        /// <summary>
        /// Only the layout is set here. Everything else is inherited.
        /// </summary>
        protected override int LayoutId => Resource.Layout.TagSelectPopupView;
    }
}
