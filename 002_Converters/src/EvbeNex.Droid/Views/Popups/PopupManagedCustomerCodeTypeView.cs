/*
 * Reuses the single-choice popup to list managed customer-code types. The option list is filled
 * from the view model's CustomerCodeTypeItemViewModels.
 */
using Android.OS;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupManagedCustomerCodeTypeView : PopupSingleChoiceView
    {
        protected override void CreateBinding()
        {
            // The base bindings must run first, because this method only adds the item source on
            // top of them.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupManagedCustomerCodeTypeView, PopupManagedCustomerCodeTypeViewModel>();
            // Sets the items shown in OptionList.
            set.Bind(OptionList).For(v => v.ItemsSource).To(vm => vm.CustomerCodeTypeItemViewModels);
            set.Apply();
        }
    }
}
