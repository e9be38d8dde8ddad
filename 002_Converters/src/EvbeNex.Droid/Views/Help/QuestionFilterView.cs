/*
 * Supplies the QuestionFilterView layout to its base view and adds no bindings or widget setup, so
 * the screen shows only what that layout and ChildDetailView produce.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.Views;
using Java.Lang;

namespace EvbeNex.Droid.Views.Support
{
    public class QuestionFilterView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.QuestionFilterView;

        protected override void CreateBinding()
        {
        }

        protected override void InitView(View view)
        {
        }
    }

}
