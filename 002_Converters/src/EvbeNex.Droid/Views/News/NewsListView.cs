/*
 * Shows the news list: InitView finds the list and sets its item layout, then CreateBinding binds
 * the list adapter's items and its ScrollToBottom to NewsListViewModel. BaseFragmentView calls
 * them in that order, so the list exists before it is bound.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.News
{
    public class NewsListView : ChildDetailView
    {
        private CustomMvxListView _newsListView;

        protected override int LayoutId => Resource.Layout.NewsListView;

        protected override void InitView(View view)
        {
            _newsListView = view.FindViewById<CustomMvxListView>(Resource.Id.newsList);
            _newsListView.ItemTemplateId = Resource.Layout.NewsListItemView;
        }

        protected override void CreateBinding()
        {
            var bindingSet = this.CreateBindingSet<NewsListView, NewsListViewModel>();
            bindingSet.Bind(_newsListView.Adapter).For(v => v.ItemsSource).To(vm => vm.NewsItemViewModels);
            bindingSet.Bind(_newsListView).For(v => v.ScrollToBottom).To(vm => vm.ScrollToBottomCommand);
            bindingSet.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            if (_newsListView != null)
            {
                _newsListView.Dispose();
                // Nulling the field keeps a second Dispose call from disposing the list again.
                _newsListView = null;
            }
            base.Dispose(disposing);
        }
    }
}
