/*
 * Relays frame load start, frame load end and load error callbacks to events of the same names,
 * passing the browser control and the arguments through. Loading-state changes are received and
 * ignored.
 */
using CefSharp;

namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 加载回调: 框架开始/结束加载和加载出错时通知窗口
    /// </summary>
    public class LoadHandler : ILoadHandler
    {
        public delegate void FrameLoadStartHandler(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs);
        public delegate void FrameLoadEndHandler(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs);
        public delegate void LoadErrorHandler(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs);

        public event FrameLoadStartHandler FrameLoadStart;
        public event FrameLoadEndHandler FrameLoadEnd;
        public event LoadErrorHandler LoadError;

        public void OnLoadingStateChange(IWebBrowser browserControl, LoadingStateChangedEventArgs loadingStateChangedArgs)
        {
        }

        public void OnFrameLoadStart(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs)
        {
            // The browser reports this for each frame, so a page with iframes raises it several
            // times.
            FrameLoadStart?.Invoke(browserControl, frameLoadStartArgs);
        }

        public void OnFrameLoadEnd(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            FrameLoadEnd?.Invoke(browserControl, frameLoadEndArgs);
        }

        public void OnLoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs)
        {
            // With no subscriber, each relay does nothing.
            LoadError?.Invoke(browserControl, loadErrorArgs);
        }
    }
}
