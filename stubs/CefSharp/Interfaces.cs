// Stands in for CefSharp (Chromium, not served): the interfaces, enums and event args the browser uses and its own
// handler classes implement. A plain stand-in for a renderer; see ChromiumWebBrowser.cs for what it does.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>
    /// Declares the enums, handler interfaces and event-argument classes that the browser's own
    /// code implements and consumes, in the shape of CefSharp's, with only the members the browser
    /// needs. The handler interfaces are the callback surface: each method receives the browser
    /// control plus either loose values or one of the event-argument classes at the end. Those
    /// classes copy their constructor arguments into get-only properties; the frame load start and
    /// end ones also read frame.Url at construction, so they need a non-null frame. The few
    /// concrete types here (menu model, context-menu parameters, cookie, download item) only hold
    /// data, and nothing in this file reaches a real renderer.
    /// </summary>
    public enum CefState { Enabled = 1, Disabled = 2 }
    public enum CefReturnValue { Cancel, Continue, ContinueAsync }
    public enum LogSeverity { Disable = 99 }
    public enum ContextMenuMediaType { Image = 1, Video = 2, File = 4 }
    public enum UrlRequestStatus { Success = 1 }
    public enum KeyType { RawKeyDown, KeyDown, KeyUp }
    public enum WindowOpenDisposition { CurrentTab = 1, NewForegroundTab = 3, NewBackgroundTab = 4 }
    [Flags] public enum CefEventFlags { None = 0, ShiftDown = 2, ControlDown = 4, AltDown = 8 }
    public enum CefErrorCode { Aborted = -3, FileNotFound = -6, AccessDenied = -10, ConnectionTimedOut = -7, NameNotResolved = -105, NameResolutionFailed = -137, InvalidUrl = -300, UnknownUrlScheme = -302 }
    public enum CefMenuCommand
    {
        NotFound = -1, Copy = 111, ViewSource = 132,
        // the browser's own commands carry its CefMenuCommandEx ids
        Collections = 220, PrintOut = 221, BaiduSearch = 224, CopyLink = 225, OpenByIE = 228, SaveLinkAs = 229,
        OpenImageInNewTab = 230, SaveImageAs = 232, CopyPic = 234, CopyPicUrl = 235, SaveVideoAs = 237,
        OpenDevTools = 239, CloseDevTools = 240, AutoCacheFillForm = 250, DownloadSave = 251,
        CopyImageLink = 26500, Refresh
    }

    public interface IWebBrowser : IDisposable
    {
        string Address { get; }
        bool IsBrowserInitialized { get; }
        bool IsLoading { get; }
        void Load(string url);
        void Reload();
        IBrowser GetBrowser();
        IFrame GetMainFrame();
        Task<double> GetZoomLevelAsync();
        void RegisterAsyncJsObject(string name, object objectToBind, bool camelCaseJavascriptNames = true);
    }

    public interface IBrowser : IDisposable
    {
        int Identifier { get; }
        bool IsPopup { get; }
        bool IsDisposed { get; }
        bool IsLoading { get; }
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        IFrame MainFrame { get; }
        IBrowserHost GetHost();
        void GoBack();
        void GoForward();
        void Reload(bool ignoreCache = false);
        void StopLoad();
        void SetZoomLevel(double zoomLevel);
        Task<double> GetZoomLevelAsync();
        void Find(int identifier, string searchText, bool forward, bool matchCase, bool findNext);
        void StopFinding(bool clearSelection);
        void ShowDevTools();
        void CloseDevTools();
    }

    public interface IBrowserHost
    {
        IntPtr GetWindowHandle();
        IRequestContext RequestContext { get; }
        void Print();
        Task<bool> PrintToPdfAsync(string path);
    }

    public interface IFrame : IDisposable
    {
        long Identifier { get; }
        bool IsMain { get; }
        string Url { get; }
        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
        Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null);
        Task<string> GetSourceAsync();
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
    }

    public interface IJavascriptCallback : IDisposable
    {
        Task<JavascriptResponse> ExecuteAsync(params object[] parms);
    }

    public interface IRequestContext
    {
        IDictionary<string, object> GetAllPreferences(bool includeDefaults);
        bool SetPreference(string name, object value, out string error);
    }

    public interface IBrowserSettings { }

    public interface IPopupFeatures { int Width { get; } }
    public interface IWindowInfo { IntPtr ParentWindowHandle { get; } void SetAsChild(IntPtr parentHandle, int left, int top, int right, int bottom); }

    public interface IRequest
    {
        string Url { get; set; }
        IPostData PostData { get; }
    }
    public interface IPostData { IList<IPostDataElement> Elements { get; } }
    public interface IPostDataElement { byte[] Bytes { get; } string GetBody(string charSet = null); }
    public interface IResponse
    {
        int StatusCode { get; set; }
        NameValueCollection Headers { get; set; }
    }

    public interface ICallback : IDisposable { bool IsDisposed { get; } void Continue(); void Cancel(); }
    public interface IRequestCallback : IDisposable { bool IsDisposed { get; } void Cancel(); }
    public interface IBeforeDownloadCallback : IDisposable { bool IsDisposed { get; } void Continue(string downloadPath, bool showDialog); }
    public interface IDownloadItemCallback : IDisposable { bool IsDisposed { get; } }

    public interface IResourceHandler : IDisposable { CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback); }
    public interface ISchemeHandlerFactory { IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request); }

    public interface ILifeSpanHandler
    {
        bool OnBeforePopup(IWebBrowser browserControl, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser);
        void OnAfterCreated(IWebBrowser browserControl, IBrowser browser);
        bool DoClose(IWebBrowser browserControl, IBrowser browser);
        void OnBeforeClose(IWebBrowser browserControl, IBrowser browser);
    }

    public interface IDownloadHandler
    {
        void OnBeforeDownload(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IBeforeDownloadCallback callback);
        void OnDownloadUpdated(IWebBrowser chromiumWebBrowser, IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback);
    }

    public interface ILoadHandler
    {
        void OnLoadingStateChange(IWebBrowser browserControl, LoadingStateChangedEventArgs loadingStateChangedArgs);
        void OnFrameLoadStart(IWebBrowser browserControl, FrameLoadStartEventArgs frameLoadStartArgs);
        void OnFrameLoadEnd(IWebBrowser browserControl, FrameLoadEndEventArgs frameLoadEndArgs);
        void OnLoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs);
    }

    public interface IDisplayHandler
    {
        void OnAddressChanged(IWebBrowser browserControl, AddressChangedEventArgs addressChangedArgs);
        void OnTitleChanged(IWebBrowser browserControl, TitleChangedEventArgs titleChangedArgs);
        void OnFaviconUrlChange(IWebBrowser browserControl, IBrowser browser, IList<string> urls);
        void OnFullscreenModeChange(IWebBrowser browserControl, IBrowser browser, bool fullscreen);
        void OnStatusMessage(IWebBrowser browserControl, StatusMessageEventArgs statusMessageArgs);
    }

    public interface IRequestHandler
    {
        bool OnBeforeBrowse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
        CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
        void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        bool OnResourceResponse(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        void OnResourceLoadComplete(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);
    }

    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    public interface IFindHandler
    {
        void OnFindResult(IWebBrowser browserControl, IBrowser browser, int identifier, int count, System.Drawing.Rectangle selectionRect, int activeMatchOrdinal, bool finalUpdate);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);
    }

    public interface IContextMenuParams
    {
        int XCoord { get; }
        int YCoord { get; }
        string LinkUrl { get; }
        string SourceUrl { get; }
        string PageUrl { get; }
        string SelectionText { get; }
        ContextMenuMediaType MediaType { get; }
    }

    public class ContextMenuParams : IContextMenuParams
    {
        public int XCoord { get; set; }
        public int YCoord { get; set; }
        public string LinkUrl { get; set; }
        public string SourceUrl { get; set; }
        public string PageUrl { get; set; }
        public string SelectionText { get; set; }
        public ContextMenuMediaType MediaType { get; set; }
    }

    public interface IMenuModel
    {
        int Count { get; }
        bool AddItem(CefMenuCommand commandId, string label);
        bool AddSeparator();
        bool Clear();
        CefMenuCommand GetCommandIdAt(int index);
    }

    public class MenuModel : IMenuModel
    {
        internal readonly List<Tuple<CefMenuCommand, string>> Items = new List<Tuple<CefMenuCommand, string>>();
        public int Count => Items.Count;
        public bool AddItem(CefMenuCommand commandId, string label) { Items.Add(Tuple.Create(commandId, label)); return true; }
        public bool AddSeparator() { Items.Add(Tuple.Create(CefMenuCommand.NotFound, (string)null)); return true; }
        public bool Clear() { Items.Clear(); return true; }
        public CefMenuCommand GetCommandIdAt(int index) => index >= 0 && index < Items.Count ? Items[index].Item1 : CefMenuCommand.NotFound;
    }

    public interface ICookieManager
    {
        bool DeleteCookies();
        Task<List<Cookie>> VisitUrlCookiesAsync(string url, bool includeHttpOnly);
    }

    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class DownloadItem
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string OriginalUrl { get; set; }
        public string SuggestedFileName { get; set; }
        public string FullPath { get; set; }
        public string MimeType { get; set; }
        public bool IsValid { get; set; }
        public bool IsInProgress { get; set; }
        public bool IsComplete { get; set; }
        public bool IsCancelled { get; set; }
        public int PercentComplete { get; set; }
        public long TotalBytes { get; set; }
        public long ReceivedBytes { get; set; }
    }

    public class AddressChangedEventArgs : EventArgs
    {
        public AddressChangedEventArgs(IBrowser browser, string address) { Browser = browser; Address = address; }
        public IBrowser Browser { get; }
        public string Address { get; }
    }
    public class TitleChangedEventArgs : EventArgs
    {
        public TitleChangedEventArgs(string title) { Title = title; }
        public string Title { get; }
    }
    public class StatusMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Value has no setter and the class has no constructor, so it is always null in this stub,
        /// unlike CefSharp, whose constructor takes the browser and the status text.
        /// </summary>
        public string Value { get; }
    }
    public class IsBrowserInitializedChangedEventArgs : EventArgs
    {
        public IsBrowserInitializedChangedEventArgs(bool isBrowserInitialized) { IsBrowserInitialized = isBrowserInitialized; }
        public bool IsBrowserInitialized { get; }
    }
    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(IBrowser browser, bool canGoBack, bool canGoForward, bool isLoading) { Browser = browser; CanGoBack = canGoBack; CanGoForward = canGoForward; IsLoading = isLoading; }
        public IBrowser Browser { get; }
        public bool CanGoBack { get; }
        public bool CanGoForward { get; }
        public bool IsLoading { get; }
    }
    public class FrameLoadStartEventArgs : EventArgs
    {
        public FrameLoadStartEventArgs(IBrowser browser, IFrame frame) { Browser = browser; Frame = frame; Url = frame.Url; }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public string Url { get; }
    }
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode) { Browser = browser; Frame = frame; Url = frame.Url; HttpStatusCode = httpStatusCode; }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public string Url { get; }
        public int HttpStatusCode { get; }
    }
    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IBrowser browser, IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl) { Browser = browser; Frame = frame; ErrorCode = errorCode; ErrorText = errorText; FailedUrl = failedUrl; }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public CefErrorCode ErrorCode { get; }
        public string ErrorText { get; }
        public string FailedUrl { get; }
    }
}
