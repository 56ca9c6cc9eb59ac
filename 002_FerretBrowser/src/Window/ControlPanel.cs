/*
 * Keeps one native browser window sized to this panel. SetBrowser takes the window handle from the
 * browser's host, and both SetBrowser and every resize call FitBrowser, which moves that window to
 * fill the client area.
 */
using System;
using System.Windows.Forms;
using CefSharp;

namespace FerretBrowser
{
    /// <summary>
    /// 承载一个浏览器窗口(开发者工具)的面板: 面板大小变化时浏览器窗口随之铺满
    /// </summary>
    public class ControlPanel : Panel
    {
        private IntPtr browserHandle;

        public ControlPanel(IntPtr browserHandle)
        {
            this.browserHandle = browserHandle;
        }

        public void SetBrowser(IBrowser browser)
        {
            // A null browser or host leaves the handle at zero, so FitBrowser then does nothing.
            browserHandle = browser?.GetHost()?.GetWindowHandle() ?? IntPtr.Zero;
            FitBrowser();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            FitBrowser();
        }

        private void FitBrowser()
        {
            if (browserHandle != IntPtr.Zero && IsHandleCreated)
                CommonUtil.MoveWindow(browserHandle, 0, 0, ClientSize.Width, ClientSize.Height, true);
        }
    }
}
