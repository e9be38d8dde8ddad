/*
 * Reuses the inherited single-choice popup and fills its OptionList with the view model's location
 * item view models. All other behaviour comes from PopupSingleChoiceView.
 */
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupChooseLocationView : PopupSingleChoiceView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupChooseLocationView, PopupChooseLocationViewModel>();

            set.Bind(OptionList)
                .For(v => v.ItemsSource)
                .To(vm => vm.LocationItemViewModels);

            set.Apply();
        }
    }
}
