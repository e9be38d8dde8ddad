/*
 * Shows the supporter's question list through its layout resource alone, looking up no views and
 * creating no bindings of its own.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Support
{
    public class QuestionsSupporterView : DetailView
    {
        protected override int LayoutId => Resource.Layout.QuestionsSupporterView;
        protected override void InitView(View view)
        {
        }

        protected override void CreateBinding() { }
    }
}
