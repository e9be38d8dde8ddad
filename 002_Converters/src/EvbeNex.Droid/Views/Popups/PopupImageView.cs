/*
 * A popup view shows up to three product images side by side in a horizontal scroll view, each one
 * screen wide, with three dot indicators marking the page in view. The page is read from the
 * scroll offset: 0, Width and 2×Width select the first, second and third image, and any other
 * offset matches none. MvvmCross binding supplies the image count, the starting page and a
 * completion command from the view model. A global layout listener scrolls to the bound page once
 * layout allows it, and the download icon saves the visible image as a JPEG and adds it to the
 * gallery.
 */
using System;
using System.IO;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide.Load.Resource.Bitmap;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using I18NPortable;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupImageView : ChildDetailView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Filled on first read of the ConnectivityManager property and reused after that.
        /// </summary>
        private ConnectivityManager _connectivityManager;
        /// <summary>
        /// A page index, not pixels; OnGlobalLayout multiplies it by the screen width, so 2 with a
        /// width of 1080 scrolls to 2160.
        /// </summary>
        private int _scrollPosition;
        private int _imagesQuantity;

        private CustomHorizontalScrollView _imageScrollView;

        private ImageView _indicator1;
        private ImageView _indicator2;
        private ImageView _indicator3;
        private ImageView _ivDownload;

        private ZoomableImageView _productImage1;
        private ZoomableImageView _productImage2;
        private ZoomableImageView _productImage3;

        public MvxCommand CloseFullPopupCommand;

        public bool IsConnected
        {
            get
            {
                try
                {
                    // Any exception while reading network state counts as not connected, and
                    // OnGlobalLayout then does nothing.
                    var activeNetworkInfo = ConnectivityManager.ActiveNetworkInfo;
                    return activeNetworkInfo != null && activeNetworkInfo.IsConnected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public ConnectivityManager ConnectivityManager
        {
            get
            {
                // Needs an attached Activity on first access; later reads return the cached
                // instance.
                _connectivityManager = _connectivityManager ?? (ConnectivityManager)Activity.GetSystemService(Context.ConnectivityService);
                return _connectivityManager;
            }
        }


        public int ScrollPosition
        {
            get => _scrollPosition;
            set => _scrollPosition = value;
        }

        public int ImagesQuantity
        {
            get => _imagesQuantity;
            // Reads the indicator fields, so InitView must have run before the binding sets this.
            set
            {
                _imagesQuantity = value;
                // Clears the right margin of the indicator for the last image so the dot row ends
                // flush; for example, 2 zeroes Indicator2's margin. Values outside 1–3 are stored
                // with no layout change.
                switch (_imagesQuantity)
                {
                    case 1:
                        var params1 = _indicator1.LayoutParameters as LinearLayout.LayoutParams;
                        if (params1 != null)
                        {
                            params1.RightMargin = 0;
                        }
                        // Assigning the params back makes the view take the changed margin.
                        _indicator1.LayoutParameters = params1;
                        break;
                    case 2:
                        var params2 = _indicator2.LayoutParameters as LinearLayout.LayoutParams;
                        if (params2 != null)
                        {
                            params2.RightMargin = 0;
                        }
                        _indicator2.LayoutParameters = params2;
                        break;
                    case 3:
                        var params3 = _indicator3.LayoutParameters as LinearLayout.LayoutParams;
                        if (params3 != null)
                        {
                            params3.RightMargin = 0;
                        }
                        _indicator3.LayoutParameters = params3;
                        break;
                    default:
                        break;
                }
            }
        }

        public ICommand FinishedDownloadPopupImageCommand { get; set; }

        protected override int LayoutId => Resource.Layout.PopupImageView;
        /// <summary>
        /// Every frame and image is made exactly one screen wide, so one scroll page equals one
        /// image; the ScrollX comparisons elsewhere rely on this.
        /// </summary>
        protected override void InitView(View view)
        {
            int width = ResolutionHelper.Width;

            var frame1 = (LinearLayout)view.FindViewById(Resource.Id.ProductImageFrame1);
            frame1.LayoutParameters.Width = width;
            _productImage1 = (ZoomableImageView)view.FindViewById(Resource.Id.ProductImage1);
            _productImage1.LayoutParameters.Width = width;

            var frame2 = (LinearLayout)view.FindViewById(Resource.Id.ProductImageFrame2);
            frame2.LayoutParameters.Width = width;
            _productImage2 = (ZoomableImageView)view.FindViewById(Resource.Id.ProductImage2);
            _productImage2.LayoutParameters.Width = width;

            var frame3 = (LinearLayout)view.FindViewById(Resource.Id.ProductImageFrame3);
            frame3.LayoutParameters.Width = width;
            _productImage3 = (ZoomableImageView)view.FindViewById(Resource.Id.ProductImage3);
            _productImage3.LayoutParameters.Width = width;

            _indicator1 = (ImageView)view.FindViewById(Resource.Id.Indicator1);
            // The first indicator starts focused to match scroll offset 0.
            _indicator1.SetImageResource(Resource.Mipmap.focus_btn);
            _indicator2 = (ImageView)view.FindViewById(Resource.Id.Indicator2);
            _indicator2.SetImageResource(Resource.Mipmap.blur_btn);
            _indicator3 = (ImageView)view.FindViewById(Resource.Id.Indicator3);
            _indicator3.SetImageResource(Resource.Mipmap.blur_btn);

            _imageScrollView = (CustomHorizontalScrollView)view.FindViewById(Resource.Id.ImageScrollView);
            _imageScrollView.ScrollStateChanged += OnScrollStateChanged;
            // Stays registered until OnGlobalLayout reaches the bound page.
            _imageScrollView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            _ivDownload = (ImageView)view.FindViewById(Resource.Id.IvDownload);
            _ivDownload.Click += IvDownloadOnClick;
        }

        private void IvDownloadOnClick(object sender, EventArgs eventArgs)
        {
            // The first image is the fallback: the others are picked only on an exact page offset,
            // so a half-scrolled view saves image one.
            var bitmap = GetBitmapFromImageView(_productImage1);

            if (_imageScrollView.ScrollX == ResolutionHelper.Width)
            {
                bitmap = GetBitmapFromImageView(_productImage2);
            }
            else if (_imageScrollView.ScrollX == ResolutionHelper.Width * 2)
            {
                bitmap = GetBitmapFromImageView(_productImage3);
            }

            if (bitmap != null)
            {
                SaveImage(bitmap);
            }
        }

        private static Bitmap GetBitmapFromImageView(ImageView imageView)
        {
            // Only a Glide bitmap drawable yields a bitmap; no drawable or another drawable type
            // gives null, and nothing is saved.
            return (imageView.Drawable?.Current as GlideBitmapDrawable)?.Bitmap;
        }

        private void OnScrollStateChanged(bool isClicked)
        {
            // Indicators are refreshed only when the scroll view reports false.
            if (!isClicked)
            {
                RearrangeIndicators();
            }
        }

        private void SaveImage(Bitmap bmp)
        {
            try
            {
                // A folder under the public Downloads directory, created on first save.
                var diskPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath + "/Evbenex";
                if (!Directory.Exists(diskPath))
                {
                    Directory.CreateDirectory(diskPath);
                }

                // The name is built from day, month, year, hour, minute and milliseconds of the
                // current time.
                var path = diskPath + "/Product_" + DateTime.Now.ToString("ddMMyyyyhhmmfff") + ".jpg";
                var saveFile = new Java.IO.File(path);

                // If the file already exists, nothing is written, no command runs and no toast is
                // shown.
                if (!saveFile.Exists())
                {
                    // CreateNew throws if the file appears after the check above; the general
                    // handler then shows the cannot-save toast.
                    using (var os = new FileStream(path, FileMode.CreateNew))
                    {
                        // JPEG at quality 95.
                        bmp.Compress(Bitmap.CompressFormat.Jpeg, 95, os);
                        // Runs inside the using block, so the stream is not yet closed and the
                        // gallery is not yet told.
                        FinishedDownloadPopupImageCommand?.Execute(null);
                    }
                    // Runs after the stream is disposed, so the gallery sees the complete file.
                    AddFileToGalleryHelper.AddFileToGallery(Application.Context, path);
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                Toast.MakeText(Application.Context, I18N.Current["StoragePermissionRequired"], ToastLength.Long).Show();
            }
            catch (Exception)
            {
                Toast.MakeText(Application.Context, I18N.Current["CannotSaveFile"], ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Only exact page offsets change the dots; an offset between pages leaves them as they
        /// were.
        /// </summary>
        private void RearrangeIndicators()
        {
            if (_imageScrollView.ScrollX == 0)
            {
                _indicator1.SetImageResource(Resource.Mipmap.focus_btn);
                _indicator2.SetImageResource(Resource.Mipmap.blur_btn);
                _indicator3.SetImageResource(Resource.Mipmap.blur_btn);
            }
            else if (_imageScrollView.ScrollX == ResolutionHelper.Width)
            {
                _indicator1.SetImageResource(Resource.Mipmap.blur_btn);
                _indicator2.SetImageResource(Resource.Mipmap.focus_btn);
                _indicator3.SetImageResource(Resource.Mipmap.blur_btn);
            }
            else if (_imageScrollView.ScrollX == ResolutionHelper.Width * 2)
            {
                _indicator1.SetImageResource(Resource.Mipmap.blur_btn);
                _indicator2.SetImageResource(Resource.Mipmap.blur_btn);
                _indicator3.SetImageResource(Resource.Mipmap.focus_btn);
            }
        }


        protected override void CreateBinding()
        {
            var bindingSet = this.CreateBindingSet<PopupImageView, PopupImageViewModel>();

            // The setter adjusts indicator margins as each bound value arrives.
            bindingSet.Bind(this).For(v => v.ImagesQuantity).To(vm => vm.ImagesQuantity);
            // Only stored here; OnGlobalLayout turns it into a scroll offset.
            bindingSet.Bind(this).For(v => v.ScrollPosition).To(vm => vm.CurrentScrollingPosition);
            bindingSet.Bind(this).For(v => v.FinishedDownloadPopupImageCommand).To(vm => vm.FinishedDownloadPopupImageCommand);

            bindingSet.Apply();
        }

        public void OnGlobalLayout()
        {
            if (IsConnected)
            {
                // Layout callbacks arrive on the UI thread, where RunOnUiThread runs the action at
                // once, so ScrollX below already reflects this call. For page 1 at width 1080 the
                // target is 1080.
                Activity.RunOnUiThread(() => _imageScrollView.ScrollTo(_scrollPosition * ResolutionHelper.Width, 0));
                // ScrollTo clamps to the scrollable width, so before the frames are laid out the
                // target may not be reached and this is false.
                var isScrolled = _imageScrollView.ScrollX == _scrollPosition * ResolutionHelper.Width;
                RearrangeIndicators();
                if (isScrolled)
                {
                    // The listener is removed only after the target offset is reached; until then
                    // every layout pass tries again.
                    _imageScrollView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                }
            }
        }
    }
}
