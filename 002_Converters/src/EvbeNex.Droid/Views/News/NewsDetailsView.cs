using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.News
{
    /// <summary>
    /// A news article: its title, time, picture and content, and sharing it.
    /// </summary>
    public class NewsDetailsView : ChildDetailView
    {
        /// <summary>
        /// Only the layout is set; no views are found or bound in code.
        /// </summary>
        protected override int LayoutId => Resource.Layout.NewsDetailsView;
    }
}
