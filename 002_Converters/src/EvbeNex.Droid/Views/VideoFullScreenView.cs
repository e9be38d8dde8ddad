/*
 * Full-screen activity that plays a video whose id comes from VideoFullScreenViewModel. OnCreate
 * inflates the layout and configures a WebView. Only after that does it bind YoutubeId, so every
 * id the view model pushes is turned into an embed page and loaded into the ready WebView.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Views
{
    [Activity(Theme = "@style/Theme.AppCompat.Light.NoActionBar.FullScreen")]
    public class VideoFullScreenView : MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatActivity
    {
        private WebView _webView;

        private string _youtubeId;
        /// <summary>
        /// Each set rebuilds an iframe page pointing at the embed address for the id, with
        /// autoplay=1, sized 100% by 100%. It then loads that page as UTF-8 HTML, replacing
        /// whatever was playing. The setter needs _webView from OnCreate.
        /// </summary>
        public string YoutubeId
        {
            get { return _youtubeId; }
            set
            {
                _youtubeId = value;
                var videoSource = @"<iframe width=""100%"" height=""100%"" src=""https://www.youtube.com/embed/" + _youtubeId + @"?autoplay=1"" frameborder=""0"" allowfullscreen></iframe>";
                _webView.LoadData(videoSource, "text/html", "utf-8");
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.video_fullscreen_view);

            _webView = FindViewById<WebView>(Resource.Id.video);
            // JavaScript is turned on so the embedded player's scripts can run. Wide viewport with
            // overview mode fits the page to the screen width.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.UseWideViewPort = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.SetWebChromeClient(new WebChromeClient());

            // Runs last, after the WebView exists and is configured, because the first bound
            // YoutubeId immediately calls LoadData.
            CreateBinding();
        }

        private void CreateBinding()
        {
            var bindingSet = this.CreateBindingSet<VideoFullScreenView, VideoFullScreenViewModel>();

            bindingSet.Bind(this).For(v => v.YoutubeId).To(vm => vm.YoutubeId);

            bindingSet.Apply();
        }
    }
}
