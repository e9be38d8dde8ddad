/*
 * Child fragment-style view showing the view model's video items in a custom list. InitView finds
 * the list in the inflated view and sets its row layout. CreateBinding attaches the adapter items
 * and the scroll-to-bottom command. Dispose releases the list.
 */
using Android.App;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views
{
    public class VideoListView : ChildDetailView
    {
        private CustomMvxListView _videoListview;

        protected override int LayoutId => Resource.Layout.video_list_view;

        /// <summary>
        /// Runs against the inflated root view. The item template must be set here, before
        /// CreateBinding feeds items, so that rows use video_item_view.
        /// </summary>
        protected override void InitView(View view)
        {
            _videoListview = view.FindViewById<CustomMvxListView>(Resource.Id.videoListview);
            _videoListview.ItemTemplateId = Resource.Layout.video_item_view;
        }

        protected override void CreateBinding()
        {
            var bindingSet = this.CreateBindingSet<VideoListView, VideoListViewModel>();
            // Binds the adapter rather than the list, because the adapter holds ItemsSource. This
            // requires _videoListview to have been set by InitView.
            bindingSet.Bind(_videoListview.Adapter).For(v => v.ItemsSource).To(vm => vm.VideoItemViewModels);

            bindingSet.Bind(_videoListview).For(v => v.ScrollToBottom).To(vm => vm.ScrollToBottomCommand);
            bindingSet.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            // The list is disposed and nulled before the base class disposes, whether or not
            // disposing is true.
            if (_videoListview != null)
            {
                _videoListview.Dispose();
                _videoListview = null;
            }
            base.Dispose(disposing);
            System.GC.Collect();
        }
    }
}
