/*
 * Account info screen that uses the CamAccountInfoView layout. InitView does nothing, and
 * CreateBinding replaces the base version without calling it.
 */
using Android.OS;
using Android.Views;
using EvbeNex.Core.ViewModels.Settings.AccountInfos;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using GlideX = Bumptech.Glide.Glide;

namespace EvbeNex.Droid.Views.Setting.AccountInfos
{
    public class CamAccountInfoView : BaseAccountInfoView
    {
        protected override int LayoutId => Resource.Layout.CamAccountInfoView;

        protected override void InitView(View view)
        {
        }

        protected override void CreateBinding()
        {
            // This set is typed to CamAccountInfoViewModel but has no Bind calls, so Apply binds
            // nothing.
            var set = this.CreateBindingSet<CamAccountInfoView, CamAccountInfoViewModel>();
            set.Apply();
        }
    }
}
