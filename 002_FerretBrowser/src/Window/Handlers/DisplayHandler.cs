/*
 * Relays address, favicon, full-screen and status-text callbacks from the browser to matching
 * events, passing the arguments through unchanged. Title changes are received and dropped. Each
 * relay uses a null-conditional invoke, so with no subscriber the callback does nothing.
 */
using System;
using System.Collections.Generic;
using CefSharp;

namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 显示回调: 地址、图标、全屏、状态栏文字变化时通知窗口(地址变化以浏览器控件为 sender)
    /// </summary>
    public class DisplayHandler : IDisplayHandler
    {
        public delegate void FaviconUrlChangeHandler(IWebBrowser browserControl, IBrowser browser, IList<string> urls);
        public delegate void FullscreenModeChangeHandler(IWebBrowser browserControl, IBrowser browser, bool fullscreen);
        public delegate void StatusMessageHandler(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs);

        public event EventHandler<AddressChangedEventArgs> AddressChanged;
        public event FaviconUrlChangeHandler FaviconUrlChange;
        public event FullscreenModeChangeHandler FullscreenModeChange;
        public event StatusMessageHandler StatusMessage;

        public void OnAddressChanged(IWebBrowser browserControl, AddressChangedEventArgs addressChangedArgs)
        {
            // The browser control becomes the sender of a standard EventHandler, so handlers can
            // cast sender back to it.
            AddressChanged?.Invoke(browserControl, addressChangedArgs);
        }

        public void OnTitleChanged(IWebBrowser browserControl, TitleChangedEventArgs titleChangedArgs)
        {
        }

        public void OnFaviconUrlChange(IWebBrowser browserControl, IBrowser browser, IList<string> urls)
        {
            FaviconUrlChange?.Invoke(browserControl, browser, urls);
        }

        /// <summary>
        /// fullscreen is true on entering full-screen mode and false on leaving it.
        /// </summary>
        public void OnFullscreenModeChange(IWebBrowser browserControl, IBrowser browser, bool fullscreen)
        {
            FullscreenModeChange?.Invoke(browserControl, browser, fullscreen);
        }

        public void OnStatusMessage(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs)
        {
            // The status arguments carry the text the page shows in the status area, such as a
            // hovered link.
            StatusMessage?.Invoke(browserControl, statusMessageArgs);
        }
    }
}
