/*
 * Shows a single-choice popup whose option list is filled from the weight unit item view models of
 * its view model.
 */
using EvbeNex.Core.ViewModels.Settings;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupWeightUnitSettingView : PopupSingleChoiceView
    {
        protected override void CreateBinding()
        {
            // Runs the base class bindings before this set is added.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupWeightUnitSettingView, PopupWeightUnitSettingViewModel>();
            set.Bind(OptionList).For(v => v.ItemsSource).To(vm => vm.WeightUnitItemViewModels);
            set.Apply();
        }
    }
}
