/*
 * Shows one tutorial: its HTML content in a WebView and up to five green tag labels, all bound
 * from TutorialDetailsViewModel. The WebViewContent and TagItemViewModels setters write straight
 * into views found by InitView, so InitView must run before bound values arrive. Image taps inside
 * the page reach the view model's InWebViewImageClicked command through
 * ImageUrlHandlerWebViewClient. Tapping a tag label runs that tag item's ItemClickCommand. A
 * show_screen analytics event is logged on every resume.
 */
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using Plugin.CurrentActivity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvbeNex.Droid.Views.Support
{
    public class TutorialDetailsView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.view_tutorial_detail;

        /// <summary>
        /// Number of tag slots; it must match the five views put into _lstTags, or the setter loop
        /// goes out of range.
        /// </summary>
        private const int _tagAmount = 5;

        private WebView _webView;
        private AlphaTextView[] _lstTags;

        private CustomTextView _noTag;

        private string _webViewContent;
        private ImageUrlHandlerWebViewClient _imageUrlHandlerWebViewClient;

        private List<TagItemViewModel> _tagItemViewModels;

        public MvxCommand<string> InWebViewImageClicked { get; set; }

        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.LogEvent("show_screen", "ScreenName", "Android TutorialDetailView");
        }

        public string WebViewContent
        {
            get => _webViewContent;
            set
            {
                // Each assignment reloads the whole page, even if the HTML has not changed.
                _webViewContent = value;
                LoadHtmlString();
            }
        }

        public List<TagItemViewModel> TagItemViewModels
        {
            get => _tagItemViewModels;
            set
            {
                _tagItemViewModels = value;
                // Expects a non-null list; an empty list shows the no-tag label and hides all five
                // slots.
                _noTag.Visibility = _tagItemViewModels.Any() ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
                // Fills the first Count slots with labels and hides the rest. With 2 tags, slots 0
                // and 1 show labels and slots 2 to 4 are hidden. Any tags past the fifth are not
                // shown.
                for (int i = 0; i < _tagAmount; i++)
                {
                    if (i < _tagItemViewModels.Count)
                    {
                        _lstTags[i].Text = _tagItemViewModels[i].Label;
                    }
                    else
                    {
                        _lstTags[i].Visibility = Android.Views.ViewStates.Gone;
                    }
                }
            }
        }


        protected override void InitView(Android.Views.View view)
        {
            _webView = view.FindViewById<WebView>(Resource.Id.tutorial_detail_content_web_view);
            // JavaScript runs in the loaded HTML, and with caching off every load fetches its
            // resources again.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.CacheMode = CacheModes.NoCache;

            _imageUrlHandlerWebViewClient = new ImageUrlHandlerWebViewClient();
            // The client's event delivers an image URL as a string, which
            // OnInWebViewImageUrlClicked forwards to the bound command.
            _imageUrlHandlerWebViewClient.InWebViewImageClicked += OnInWebViewImageUrlClicked;
            _webView.SetWebViewClient(_imageUrlHandlerWebViewClient);

            var taghorizotnalview = (LinearLayout ) view.FindViewById( Resource.Id.detail_tutorial_tag_group );

            _noTag = view.FindViewById<CustomTextView>(Resource.Id.tv_no_tag);

            var tag0 = view.FindViewById<CustomTextView>(Resource.Id.tv_tag_0);
            // Each tag background must be a GradientDrawable or the cast throws; it is tinted with
            // ColorHelper.Green.
            var bg = (GradientDrawable)tag0.Background;
            bg.SetColor(ColorHelper.Green);

            var tag1 = view.FindViewById<CustomTextView>(Resource.Id.tv_tag_1);
            bg = (GradientDrawable)tag1.Background;
            bg.SetColor(ColorHelper.Green);

            var tag2 = view.FindViewById<CustomTextView>(Resource.Id.tv_tag_2);
            bg = (GradientDrawable)tag2.Background;
            bg.SetColor(ColorHelper.Green);

            var tag3 = view.FindViewById<CustomTextView>(Resource.Id.tv_tag_3);
            bg = (GradientDrawable)tag3.Background;
            bg.SetColor(ColorHelper.Green);

            var tag4 = view.FindViewById<CustomTextView>(Resource.Id.tv_tag_4);
            bg = (GradientDrawable)tag4.Background;
            bg.SetColor(ColorHelper.Green);

            // The same five views are fetched again as AlphaTextView, in slot order 0 to 4, so an
            // array index matches a TagItemViewModels index.
            _lstTags = new AlphaTextView[] { (AlphaTextView)view.FindViewById(Resource.Id.tv_tag_0), (AlphaTextView)view.FindViewById(Resource.Id.tv_tag_1), (AlphaTextView)view.FindViewById(Resource.Id.tv_tag_2), (AlphaTextView)view.FindViewById(Resource.Id.tv_tag_3), (AlphaTextView)view.FindViewById(Resource.Id.tv_tag_4) };

            for (int i = 0; i < _lstTags.Count(); i++)
            {
                // All slots share one handler, which works out which slot was tapped from the
                // view's Tag.
                _lstTags[i].Click += OnTagClickCommand;
            }
        }

        void OnInWebViewImageUrlClicked(object sender, string url)
        {
            // Does nothing if no command has been bound yet.
            InWebViewImageClicked?.Execute(url);
        }

        private void OnTagClickCommand(object sender, EventArgs e)
        {
            var tag = (sender as AlphaTextView);
            // The view's Tag must hold its slot number as text; for example "2" gives index 2.
            // Convert.ToInt16 throws if the text is not a number.
            var index = Convert.ToInt16(tag.Tag.ToString());

            // A tap on a slot that has no tag item does nothing.
            if (index < TagItemViewModels.Count)
            {
                TagItemViewModels[index].ItemClickCommand?.Execute(null);
            }
        }

        private void LoadHtmlString()
        {
            // Loads the HTML as UTF-8 text/html, with no base URL and no history URL.
            _webView.LoadDataWithBaseURL(null, WebViewContent, "text/html", "UTF-8", null);
        }


        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<TutorialDetailsView, TutorialDetailsViewModel>();
            // These bindings push values into setters that touch the WebView and tag views, so the
            // order relative to InitView matters.
            set.Bind(this).For(v => v.WebViewContent).To(vm => vm.TutorialDetailContent);
            set.Bind(this).For(v => v.TagItemViewModels).To(vm => vm.TagItemViewModels);
            set.Bind(this).For(v => v.InWebViewImageClicked).To(vm => vm.InWebViewImageClicked);
            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            // The WebView is disposed whether or not disposing is true. A full garbage collection
            // is then forced after the base dispose.
            if (_webView != null)
            {
                _webView.Dispose();
                _webView = null;
            }

            base.Dispose(disposing);
            System.GC.Collect();
        }
    }
}
