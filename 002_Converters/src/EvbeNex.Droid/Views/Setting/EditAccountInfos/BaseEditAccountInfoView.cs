/*
 * Base for the edit-account-info screens. Its CreateBinding applies a binding set typed to
 * BaseEditAccountInfoViewModel that holds no bindings.
 */
using EvbeNex.Core.ViewModels.Settings.EditAccountInfos;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Setting.EditAccountInfos
{
    public abstract class BaseEditAccountInfoView : ChildDetailView
    {
        protected override void CreateBinding()
        {
            // Apply finds no Bind calls on this set, so no bindings are created here.
            var set = this.CreateBindingSet<BaseEditAccountInfoView, BaseEditAccountInfoViewModel>();
            set.Apply();
        }
    }
}
