// Stand-in for MvvmCross.Plugin.WebBrowser: this machine has no browser, so it prints and records the page it would open.
using System;
using System.Collections.Generic;

namespace MvvmCross.Plugin.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }

    public class MvxWebBrowserTask : IMvxWebBrowserTask
    {
        public List<string> ShownPages { get; } = new List<string>();

        public void ShowWebPage(string url)
        {
            ShownPages.Add(url);
            Console.WriteLine($"[WebBrowser] open {url}");
        }
    }
}
