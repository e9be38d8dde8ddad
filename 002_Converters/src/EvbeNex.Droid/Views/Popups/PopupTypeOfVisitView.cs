/*
 * Filter-option popup that, after the inherited bindings, feeds FilterList from
 * PopupTypeOfVisitViewModel's DropdownItemViewModels.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupTypeOfVisitView :PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupTypeOfVisitView, PopupTypeOfVisitViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.DropdownItemViewModels);
            // The bindings stay inactive until the set is applied.
            set.Apply();
        }
    }
}
