/*
 * Plays a video when its preview image is tapped: InitView hooks the image's Click to a handler
 * that runs PlayVideoCommand, and CreateBinding, which runs after InitView, binds that command
 * from VideoDetailViewModel. Dispose unhooks the handler and releases the image.
 */
using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.VideoCore;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views
{
    public class VideoDetailView : ChildDetailView
    {
        private ImageView _videoImage;

        public ICommand PlayVideoCommand { get; set; }

        protected override int LayoutId => Resource.Layout.VideoDetailView;

        protected override void InitView(View view)
        {
            _videoImage = view.FindViewById<ImageView>(Resource.Id.videoImage);
            _videoImage.Click += OnVideoImageClick;
        }

        private void OnVideoImageClick(object sender, EventArgs e)
        {
            // Until the binding is applied, or if the view model gives no command, the command is
            // null and a tap does nothing.
            PlayVideoCommand?.Execute(null);
        }

        protected override void CreateBinding()
        {
            var bindingSet = this.CreateBindingSet<VideoDetailView, VideoDetailViewModel>();
            bindingSet.Bind(this).For(v => v.PlayVideoCommand).To(vm => vm.PlayVideoCommand);
            bindingSet.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            if (_videoImage != null)
            {
                // Unhooking first keeps the handler from staying attached to the disposed image.
                _videoImage.Click -= OnVideoImageClick;
                _videoImage.Dispose();
                _videoImage = null;
            }
            base.Dispose(disposing);
        }
    }
}
