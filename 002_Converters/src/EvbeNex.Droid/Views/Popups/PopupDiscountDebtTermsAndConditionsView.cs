/*
 * Shows terms-and-conditions text in a partial-width popup through a WebView. The view model's
 * Content is bound to WebViewContent. Setting that property wraps the text in a small HTML page
 * with grey, justified body text and loads it into the WebView. InitView must therefore have
 * assigned _webView before the binding first sets the property.
 */
using Android.Views;
using Android.Webkit;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using System;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupDiscountDebtTermsAndConditionsView : BasePartialWidthPopupView
    {
        private WebView _webView;

        private string _webViewContent;

        protected override int LayoutId => Resource.Layout.view_popup_terms_and_conditions;

        public string WebViewContent
        {
            get => _webViewContent;
            set
            {
                // The WebView renders HTML, where plain newlines collapse, so each "\n" becomes a
                // line break. A null value stays null and is concatenated as an empty paragraph.
                _webViewContent = value?.Replace("\n", "<br/>");
                string data = "<html>" +
                              "<head>" +
                              "<style type=\"text/css\">" +
                              "body{color: #888888;}" +
                              "</style>" +
                              "</head>" +
                              "<body>" +
                              "<p align=\"justify\">" + _webViewContent + "</p>" +
                              " </body>" +
                              "</html>";
                // A null base URL and history URL load the string directly as UTF-8 HTML.
                _webView.LoadDataWithBaseURL(null, data, "text/html", "UTF-8", null);
            }
        }

        protected override void InitView(View view)
        {
            _webView = (WebView)view.FindViewById(Resource.Id.popup_text_webView);
            // JavaScript is turned off and caching is disabled, because the page is static text
            // rebuilt on every set.
            _webView.Settings.JavaScriptEnabled = false;
            _webView.Settings.CacheMode = CacheModes.NoCache;
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupDiscountDebtTermsAndConditionsView, PopupDiscountDebtTermsAndConditionsViewModel>();

            set.Bind(this)
                .For(v => v.WebViewContent)
                .To(vm => vm.Content);

            set.Apply();
        }

        /// <summary>
        /// The WebView is released whether or not disposing is true, and GC.Collect is called after
        /// the base dispose.
        /// </summary>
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
