/*
 * Reuses the inherited filter-option popup, binding its FilterList to the view model's
 * ItemViewModels. Everything else comes from PopupFilterOptionView.
 */
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupOrderCreatorView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupOrderCreatorView, PopupOrderCreatorViewModel>();

            set.Bind(FilterList)
                .For(v => v.ItemsSource)
                .To(vm => vm.ItemViewModels);

            set.Apply();
        }
    }
}
