/*
 * A WebView that renders an HTML string assigned to a property, so a binding can push markup into
 * it, with JavaScript enabled and a plain WebChromeClient attached.
 */
using Android.Content;
using Android.Util;
using Android.Webkit;

namespace EvbeNex.Droid.Controls
{
    public class BindableWebView : WebView
    {
        private string _webViewContent;

        /// <summary>
        /// Only the XML-inflation constructor exists, so the view is meant to be declared in a
        /// layout file.
        /// </summary>
        public BindableWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            WebSettings settings = Settings;
            settings.JavaScriptEnabled = true;
            SetWebChromeClient(new WebChromeClient());
        }

        public string WebViewContent
        {
            get { return _webViewContent; }
            // Each assignment reloads the view at once. Setting the same string again reloads it
            // again.
            set
            {
                _webViewContent = value;
                LoadHtmlString();
            }
        }

        private void LoadHtmlString()
        {
            // LoadData treats the string as the full page, with MIME type text/html and encoding
            // utf-8.
            LoadData(WebViewContent, "text/html", "utf-8");
        }
    }
}
