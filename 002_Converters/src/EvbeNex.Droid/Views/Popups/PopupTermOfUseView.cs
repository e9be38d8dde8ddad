/*
 * Shows the license text from the view model as a simple HTML page in a web view. InitView finds
 * the web view and turns off scripts and caching. The bound setter then converts line breaks,
 * wraps the text in a styled page and loads it, so InitView must run before the first value
 * arrives. Dispose releases the web view before calling the base disposal.
 */
using Android.Views;
using Android.Webkit;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using System;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupTermOfUseView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_term_of_use;
        private WebView _webView;

        private string _webViewContent;

        protected override void InitView(View view)
        {
            _webView = view.FindViewById<WebView>(Resource.Id.wvContent);
            _webView.Settings.JavaScriptEnabled = false;
            _webView.Settings.CacheMode = CacheModes.NoCache;
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupTermOfUseView, PopupTermOfUseViewModel>();
            set.Bind(this).For(v => v.WebViewContent).To(vm => vm.LicenseContent);
            set.Apply();
        }

        public string WebViewContent
        {
            get { return _webViewContent; }
            set
            {
                // HTML collapses raw newlines, so each one becomes a line-break tag; for example
                // "a\nb" shows as two lines.
                _webViewContent = value.Replace("\n", "<br/>");
                var mimeType = "text/html";
                var encoding = "UTF-8";
                // The text is grey and justified; the doubled braces keep the CSS braces literal
                // inside the interpolated string.
                var htmlText = $"<html><head><style type=\"text/css\">body{{color: #888888;}}</style></head><body><p align=\"justify\">{_webViewContent }</p> </body></html>";
                _webView.LoadDataWithBaseURL(null, htmlText, mimeType, encoding, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (_webView != null)
            {
                _webView.Dispose();
                _webView = null;
            }

            base.Dispose(disposing);

            GC.Collect();
        }

    }
}
