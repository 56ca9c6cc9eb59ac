/*
 * Declares the calls a host offers: taking image URLs and opening a browser tab.
 */
namespace FerretBrowser.Handlers
{
    public interface IHostCallBack
    {
        void getAllImageUrls(string urls, string href, string domain);

        /// <summary>
        /// Only url is required; the tab gets focus unless told otherwise.
        /// </summary>
        CefSharp.WinForms.ChromiumWebBrowser AddNewBrowserTab(string url,bool focusNewTab = true, string refererUrl = null, CefSharp.IRequestContext requestContext = null, bool isPopup = false);
    }
}
