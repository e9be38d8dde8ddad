/*
 * Tutorial tag list screen that inflates its layout and tints its single tag label green during
 * InitView; it creates no bindings.
 */
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Support
{
    public class TutorialTagListView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.view_tutorial_tag_list;

        protected override void InitView(Android.Views.View view)
        {
            CustomTextView tag = view.FindViewById<CustomTextView>(Resource.Id.tv_tag);
            // The label's background must be a GradientDrawable, or this cast throws
            // InvalidCastException.
            var bg = (GradientDrawable)tag.Background;
            bg.SetColor(ColorHelper.Green);
        }

        protected override void CreateBinding()
        {
        }
    }
}
