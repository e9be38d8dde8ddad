/*
 * Base tutorial list screen that inflates the shared tutorial list layout and adds no views or
 * bindings of its own.
 */
using Android.Runtime;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Support
{
    public class TutorialListView : ChildDetailView
    {
        public override void OnResume()
        {
            base.OnResume();
            // Logged on every resume, including by derived views such as the favorites list, under
            // this same screen name.
            _analyticsService.LogEvent("screen_display", "ScreenName", "Android TutorialListView");
        }

        protected override int LayoutId => Resource.Layout.view_base_tutorial_list;

        protected override void InitView(Android.Views.View view)
        {
        }

        protected override void CreateBinding()
        {
        }
    }
}
