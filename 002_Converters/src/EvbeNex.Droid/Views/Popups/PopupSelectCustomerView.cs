/*
 * Partial-width popup that inflates its own layout. It adds no bindings or view setup beyond what
 * BasePartialWidthPopupView already does.
 */
using EvbeNex.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using Android.Views;
using Android.Graphics;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectCustomerView : BasePartialWidthPopupView
    {
		protected override int LayoutId => Resource.Layout.PopupSelectCustomerView;

		protected override void CreateBinding()
        {
            base.CreateBinding();
        }

        /// <summary>
        /// Left empty, so no child views are looked up or wired.
        /// </summary>
        protected override void InitView(View view)
	    {
	     
	    }
	}
}
