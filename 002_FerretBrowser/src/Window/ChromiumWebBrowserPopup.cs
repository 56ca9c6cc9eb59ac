/*
 * A browser control that can stand in for a CEF popup. SetBrowser records the popup browser, and
 * GetBrowserEx prefers it while it is alive, otherwise falling back to the control's own browser
 * through the shared extension.
 */
using CefSharp;
using CefSharp.WinForms;

namespace FerretBrowser
{
    /// <summary>
    /// 承载网页弹出窗口(window.open)的浏览器控件: 弹出的 IBrowser 作为它的子窗口创建,
    /// 由 SetBrowser 绑定, GetBrowserEx 返回绑定的那个
    /// </summary>
    public class ChromiumWebBrowserPopup : ChromiumWebBrowser
    {
        private IBrowser mBrowser;

        public ChromiumWebBrowserPopup(string address, IRequestContext requestContext = null)
            : base(address, requestContext)
        {
        }

        public void SetBrowser(IBrowser browser)
        {
            mBrowser = browser;
        }

        public IBrowser GetBrowserEx()
        {
            return mBrowser != null && !mBrowser.IsDisposed ? mBrowser : CefSharpExtensions.GetBrowserEx(this);
        }
    }
}
