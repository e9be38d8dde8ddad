using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Tools
{
    /// <summary>The feed performance tool: the farm's test, counted into ADG, DFI and FCR.</summary>
    public class ToolsView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.ToolsView;
    }
}
