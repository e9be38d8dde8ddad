/*
 * Reuses the single-choice popup to list display types. Its option list takes its items from the
 * view model's DisplayTypeItemViewModels.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Droid.Views.Base;
using I18NPortable;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupDisplayTypeView : PopupSingleChoiceView
    {
        protected override void CreateBinding()
        {
            // Runs the parent's bindings first, then layers this view's item source on top of
            // them.
            base.CreateBinding();

            var set = this.CreateBindingSet<PopupDisplayTypeView, PopupDisplayTypeViewModel>();
            // Replaces whatever items the single-choice base gives OptionList with the
            // display-type items.
            set.Bind(OptionList).For(v => v.ItemsSource).To(vm => vm.DisplayTypeItemViewModels);
            set.Apply();
        }
    }
}
