/*
 * Shows a single-choice popup whose option list is filled from the view model's customer code
 * items, on top of the bindings set up by PopupSingleChoiceView.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Widget;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSelectCustomerCodeView : PopupSingleChoiceView
    {
		protected override void CreateBinding()
        {
            base.CreateBinding();

            // Built after the base bindings, so it adds only the list source.
            var set = this.CreateBindingSet<PopupSelectCustomerCodeView, PopupSelectCustomerCodeViewModel>();

            set.Bind(OptionList).For(v => v.ItemsSource).To(vm => vm.CustomerCodeItemViewModels);
            set.Apply();
        }
    }
}
