using System;
using System.Text.RegularExpressions;
using Android.Webkit;

namespace EvbeNex.Droid.Controls
{
    /// <summary>Hands the links to images that are tapped in a web view to InWebViewImageClicked instead of opening them.</summary>
    public class ImageUrlHandlerWebViewClient : WebViewClient
    {
        private static readonly Regex ImageUrl = new Regex(@"\.(png|jpe?g|gif|bmp|webp)(\?.*)?$", RegexOptions.IgnoreCase);

        public event EventHandler<string> InWebViewImageClicked;

        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            if (url == null || !ImageUrl.IsMatch(url))
            {
                return false;
            }

            InWebViewImageClicked?.Invoke(this, url);
            return true;
        }
    }
}
