/*
 * Base for the account info detail screens, which subclasses give a layout. Its CreateBinding
 * applies a binding set typed to BaseAccountInfoViewModel.
 */
using EvbeNex.Core.ViewModels.Settings.AccountInfos;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Setting.AccountInfos
{
    public abstract class BaseAccountInfoView : ChildDetailView
    {
        protected override void CreateBinding()
        {
            // The set has no Bind calls, so Apply adds no bindings here.
            var set = this.CreateBindingSet<BaseAccountInfoView, BaseAccountInfoViewModel>();
            set.Apply();
        }
    }
}
