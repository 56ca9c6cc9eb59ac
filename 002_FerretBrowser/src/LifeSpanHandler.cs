using CefSharp;

namespace FerretBrowser {
    /// <summary>
    /// CefSharp LifeSpanHandler
    /// </summary>
    /// <seealso cref="CefSharp.ILifeSpanHandler" />
    /// <seealso cref="CefSharp.ILifeSpanHandler" />
    class LifeSpanHandler : ILifeSpanHandler
    {
        private MainForm myForm;

        public LifeSpanHandler(MainForm form)
        {
            myForm = form;
        }

        /// <summary>
        /// Called just before a window is closed.
        /// </summary>
        public delegate bool DoCloseDelegate(IWebBrowser browserControl, IBrowser browser);

        public event DoCloseDelegate OnDoClose;

        public bool DoClose(IWebBrowser browserControl, IBrowser browser)
        {
            // Without a subscriber this returns false. With several subscribers, only the last
            // handler's result is used.
            return OnDoClose?.Invoke(browserControl, browser) ?? false;
        }

        /// <summary>
        /// Called after a new window is created.
        /// </summary>
        internal delegate void AfterCreatedDelegate(IWebBrowser browserControl, IBrowser browser);

        public event AfterCreatedDelegate AfterCreated;

        public void OnAfterCreated(IWebBrowser browserControl, IBrowser browser)
        {
            AfterCreated?.Invoke(browserControl, browser);
        }

        /// <summary>
        /// Called when a window is in the process of being closed.
        /// </summary>
        /// <param name="browserControl">The browser control.</param>
        /// <param name="browser">The browser.</param>
        public void OnBeforeClose(IWebBrowser browserControl, IBrowser browser)
        {
             
        }
        /// <summary>
        /// Handle OnBeforePopup
        /// </summary>
        /// <param name="browserControl">The browser control.</param>
        /// <param name="browser">The browser.</param>
        /// <param name="frame">The frame.</param>
        /// <param name="targetUrl">The target URL.</param>
        /// <param name="targetFrameName">Name of the target frame.</param>
        /// <param name="targetDisposition">The target disposition.</param>
        /// <param name="userGesture">true if the popup was opened via explicit user gesture; otherwise, false.</param>
        /// <param name="popupFeatures">The popup features.</param>
        /// <param name="windowInfo">The window information.</param>
        /// <param name="browserSettings">The browser settings.</param>
        /// <param name="noJavascriptAccess">Set to true to disable access to JavaScript in the new window; otherwise, false.</param>
        /// <param name="newBrowser">The new browser.</param>
        /// <returns>To cancel creation of the popup window return true otherwise return false.</returns>
        public delegate bool OnBeforePopupDelegate(IWebBrowser browserControl, IBrowser browser,
            IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition,
            bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo,
            IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);

        public event OnBeforePopupDelegate BeforePopup;

        public bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        { 
            newBrowser = null;
            // newBrowser is assigned first because an out parameter must be set even when Invoke
            // is skipped. With no subscriber the result is true, which cancels the popup. With
            // several subscribers, only the last one's return value and out value count.
            bool result = BeforePopup?.Invoke(browserControl, browser, frame, targetUrl, targetFrameName, targetDisposition, userGesture, popupFeatures, windowInfo, browserSettings, ref noJavascriptAccess, out newBrowser) ?? true; 
            // Any browser a subscriber returns is discarded, so CefSharp always receives null
            // here.
            newBrowser = null;
            return result;
        }
    }
}
