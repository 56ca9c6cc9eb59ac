/*
 * Forwards CefSharp download callbacks to subscribers through the BeforeDownload and
 * DownloadUpdated events. It passes the browser, item and callback through unchanged and drops any
 * IWebBrowser argument. With no subscribers, each callback does nothing.
 */
using System.Windows.Forms;
using CefSharp;

namespace FerretBrowser {
    class DownloadHandler : IDownloadHandler
    {
        /// <summary>
        /// The form argument is neither stored nor used.
        /// </summary>
        public DownloadHandler(Form form)
        {
        }
        internal delegate void BeforeDownloadDelegate(IBrowser browser,
            DownloadItem item, IBeforeDownloadCallback callback);
        public event BeforeDownloadDelegate BeforeDownload;
        public void OnBeforeDownload(IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            // An event with no subscribers is null, so this check avoids a NullReferenceException.
            if (BeforeDownload != null)
            {
                BeforeDownload(browser, downloadItem, callback);
            }
        }

        /// <summary>
        /// Raises BeforeDownload with the same arguments as the three-argument overload, so
        /// subscribers handle both signatures alike.
        /// </summary>
        public void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback)
        {
            if (BeforeDownload != null)
            {
                BeforeDownload(browser, downloadItem, callback);
            }
        }
        internal delegate void DownloadUpdatedDelegate(IBrowser browser,
                 DownloadItem downloadItem, IDownloadItemCallback callback);
        public event DownloadUpdatedDelegate DownloadUpdated;
        public void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            if (DownloadUpdated != null)
            {
                DownloadUpdated(browser, downloadItem, callback);
            }
        }
    }

}
