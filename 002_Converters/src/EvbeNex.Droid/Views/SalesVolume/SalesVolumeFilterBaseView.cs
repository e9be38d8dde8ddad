/*
 * Base filter view that inflates the for-sales filter layout and adds no view lookups or bindings;
 * derived filter views override the layout or binding steps.
 */
using Android.Runtime;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.SalesVolume
{
    public class SalesVolumeFilterBaseView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.view_salesvolume_filter_for_sales;

        protected override void CreateBinding()
        {
        }

        protected override void InitView(Android.Views.View view)
        {
        }
    }

}
