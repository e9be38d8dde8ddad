/*
 * Questions screen that only inflates the questions layout; it looks up no views and creates no
 * bindings.
 */
using Android.Runtime;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Support
{
    public class QuestionsUserView : ChildDetailView

    {
        protected override int LayoutId => Resource.Layout.view_questions_user;

        protected override void InitView(Android.Views.View view)
        {
        }

        protected override void CreateBinding()
        {
        }
    }
}
