/*
 * Reuses the single-choice popup to let the user pick customer info, binding OptionList to
 * CustomerInfoItemViewModels.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupFilterByCustomerInfoView : PopupSingleChoiceView
    {
        protected override void CreateBinding()
        {
            // Base bindings run first, so this one is added on top of them.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupFilterByCustomerInfoView, PopupFilterByCustomerInfoViewModel>();
            set.Bind(OptionList).For(v => v.ItemsSource).To(vm => vm.CustomerInfoItemViewModels);
            set.Apply();
        }
    }
}
