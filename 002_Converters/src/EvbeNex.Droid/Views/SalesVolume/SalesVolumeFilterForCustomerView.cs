/*
 * Customer filter screen that swaps in the for-customer filter layout. After the base binding step
 * runs, it applies a binding set against SalesVolumeFilterForCustomerViewModel that binds no
 * properties.
 */
using Android.Runtime;
using EvbeNex.Core.ViewModels.SalesVolumes;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.SalesVolume
{
    public class SalesVolumeFilterForCustomerView : SalesVolumeFilterBaseView
    {
        protected override int LayoutId => Resource.Layout.view_salesvolume_filter_for_customer;

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<SalesVolumeFilterForCustomerView, SalesVolumeFilterForCustomerViewModel>();

            set.Apply();
        }
    }

}
