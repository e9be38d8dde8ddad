/*
 * Fills the shared option list with the vote filter items from its view model, after the base
 * binding has run.
 */
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupFilterVoteView : PopupFilterOptionView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupFilterVoteView, PopupFilterVoteViewModel>();
            set.Bind(FilterList).For(v => v.ItemsSource).To(vm => vm.FilterVoteItemViewModels);
            set.Apply();
        }
    }
}
