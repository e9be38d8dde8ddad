/*
 * Edit-account-info screen using the VietEditAccountInfoView layout. It overrides CreateBinding
 * without calling the base version, and InitView does nothing.
 */
using Android.OS;
using Android.Views;
using EvbeNex.Core.ViewModels.Settings.EditAccountInfos;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Setting.EditAccountInfos
{
    public class VietEditAccountInfoView : BaseEditAccountInfoView
    {
        protected override int LayoutId => Resource.Layout.VietEditAccountInfoView;

        protected override void InitView(View view)
        {
        }

        protected override void CreateBinding()
        {
            // The set is typed to VietEditAccountInfoViewModel but holds no bindings, so Apply
            // adds nothing.
            var set = this.CreateBindingSet<VietEditAccountInfoView, VietEditAccountInfoViewModel>();
            set.Apply();
        }
    }
}
