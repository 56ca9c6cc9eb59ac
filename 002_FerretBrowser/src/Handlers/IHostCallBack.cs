/*
 * Callbacks that a browser host exposes: it receives collected image URLs with the page's href and
 * domain, and it opens a new tab and returns that tab's ChromiumWebBrowser.
 */
using CefSharp.WinForms;
using FerretBrowser.Common;
using System;
using static FerretBrowser.Common.CEFHelper;

namespace FerretBrowser.Handlers
{
    public interface IHostCallBack
    {
        void getAllImageUrls(string urls, string href, string domain);
       ChromiumWebBrowser AddNewBrowserTab(String url, bool focusNewTab = true, String refererUrl = null,
            CefSharp.IRequestContext requestContext = null, bool isPopup = false);
    }
}
