/*
 * Fills the shared option list with the time filter items from its view model. The base binding
 * runs first, then this binding set is built and applied.
 */
using Android.Views;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupFilterTimeView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupFilterTimeView, PopupFilterTimeViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.FilterTimeItemViewModels);
            set.Apply();
        }
    }
}
