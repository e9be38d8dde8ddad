using EvbeNex.Core.ViewModels.Analytics;
using MvvmCross;

namespace EvbeNex.Droid.Views.Base
{
    /// <summary>A page shown in the main shell's detail area.</summary>
    public abstract class DetailView : BaseFragmentView
    {
        /// <summary>
        /// Resolved when the page is constructed, so IAnalyticsService must already be registered,
        /// as Setup does.
        /// </summary>
        protected readonly IAnalyticsService _analyticsService = Mvx.IoCProvider.Resolve<IAnalyticsService>();
    }
}
