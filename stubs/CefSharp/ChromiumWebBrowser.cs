// Stands in for CefSharp.WinForms.ChromiumWebBrowser (Chromium, not served): a plain WinForms control that keeps the
// address, back/forward list, zoom level and bound JS objects, raises a load's events through the handlers the browser
// sets on it, keeps the body that loading the address returns (the page source) and its title, hands a response it would
// not show on as a download, shows the page menu on a right click, and paints only the address (a view-source: page also
// its text). What else only a real engine starts (popup, a page's own download or menu, a response, a loaded resource, a
// page calling a bound object) happens through the Raise... methods below.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp
{
    internal class CefBrowser : IBrowser, IBrowserHost
    {
        private static int lastId;
        internal readonly WinForms.ChromiumWebBrowser Control;
        internal readonly List<string> History = new List<string>();
        internal int Index = -1;
        internal double Zoom;
        private string findText;
        private int findActive;
        public CefBrowser(WinForms.ChromiumWebBrowser control, bool popup, string url)
        {
            Control = control; IsPopup = popup; Identifier = ++lastId; MainFrame = new CefFrame(this, url);
        }
        public int Identifier { get; }
        public bool IsPopup { get; }
        public bool IsDisposed { get; private set; }
        public bool IsLoading { get; internal set; }
        public bool CanGoBack => Index > 0;
        public bool CanGoForward => Index < History.Count - 1;
        public IFrame MainFrame { get; }
        public IBrowserHost GetHost() => this;
        public void GoBack() { if (CanGoBack) Control?.Navigate(History[--Index]); }
        public void GoForward() { if (CanGoForward) Control?.Navigate(History[++Index]); }
        public void Reload(bool ignoreCache = false) { if (Index >= 0) Control?.Navigate(History[Index]); }
        public void StopLoad() => IsLoading = false;
        public void SetZoomLevel(double zoomLevel) { Zoom = zoomLevel; Control?.Invalidate(); }
        public Task<double> GetZoomLevelAsync() => Task.FromResult(Zoom);
        // counts the text in the page's text (its source without head, scripts, styles and tags), and reports it as the
        // engine does (off the UI thread); a new text starts at the first match, findNext moves the active one forward or
        // backward, round the page
        public void Find(int identifier, string searchText, bool forward, bool matchCase, bool findNext)
        {
            MainFrame.GetSourceAsync().ContinueWith(t =>
            {
                var text = WebUtility.HtmlDecode(Regex.Replace(t.Result, "<(head|script|style)\\b.*?</\\1>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase));
                var how = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                int count = 0;
                for (int i = text.IndexOf(searchText, how); searchText.Length > 0 && i >= 0; i = text.IndexOf(searchText, i + searchText.Length, how))
                    count++;
                int active;
                lock (History)
                {
                    active = count == 0 ? 0 : !findNext || searchText != findText ? 1 : forward ? findActive % count + 1 : (findActive + count - 2) % count + 1;
                    findText = searchText; findActive = active;
                }
                Control?.FindHandler?.OnFindResult(Control, this, identifier, count, Rectangle.Empty, active, true);
            });
        }
        public void StopFinding(bool clearSelection) => findText = null;
        public void ShowDevTools() { }
        public void CloseDevTools() { }
        public IntPtr GetWindowHandle() => Control != null && Control.IsHandleCreated ? Control.Handle : IntPtr.Zero;
        private static readonly RequestContext global = new RequestContext();
        public IRequestContext RequestContext => Control?.RequestContext ?? global;
        public void Print() { }
        // no page is drawn: the PDF holds one blank page
        public Task<bool> PrintToPdfAsync(string path)
        {
            File.WriteAllText(path, "%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj 2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj " +
                "3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n");
            return Task.FromResult(true);
        }
        public void Dispose() => IsDisposed = true;
    }

    internal class CefFrame : IFrame
    {
        private static long lastId;
        internal readonly List<string> Scripts = new List<string>();
        internal const string ViewSource = "view-source:";
        internal Task<string> Source = Task.FromResult("");
        internal readonly CefBrowser Browser;
        public CefFrame(CefBrowser browser, string url) { Browser = browser; Url = url; Identifier = ++lastId; }
        public long Identifier { get; }
        public bool IsMain => true;
        public string Url { get; internal set; }
        public void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1) { lock (Scripts) Scripts.Add(code); }
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null)
        {
            ExecuteJavaScriptAsync(script);
            return Task.FromResult(new JavascriptResponse { Success = true });
        }
        public Task<string> GetSourceAsync() => Source;

        // What loading the address returns: the body of a GET for http(s) (an error page's too), read in the charset its
        // Content-Type names (else UTF-8), the file for file:, a registered scheme handler's answer; view-source: loads the
        // address it names. A redirect is followed and url becomes the address it ends at. Each request carries the cookie
        // store's cookies for its own address and each response's go to the store for its own, a cookie without Path
        // taking the directory of the request's path (RFC 6265). A response handed on as a download returns null.
        internal string Fetch(ref string url)
        {
            var prefix = url.StartsWith(ViewSource) ? ViewSource : "";
            var asked = url.Substring(prefix.Length);
            var address = asked;
            try
            {
                var uri = new Uri(address);
                if (uri.IsFile) return File.ReadAllText(uri.LocalPath);
                for (int redirects = 0; uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps; redirects++)
                {
                    var request = (HttpWebRequest)WebRequest.Create(uri);
                    request.AllowAutoRedirect = false;
                    var cookies = Cef.CookieStore.GetCookieHeader(uri);
                    if (cookies.Length > 0) request.Headers[HttpRequestHeader.Cookie] = cookies;
                    HttpWebResponse response;
                    try { response = (HttpWebResponse)request.GetResponse(); }
                    catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
                    using (response)
                    {
                        var dir = uri.AbsolutePath.LastIndexOf('/') > 0 ? uri.AbsolutePath.Substring(0, uri.AbsolutePath.LastIndexOf('/')) : "/";
                        foreach (var cookie in Regex.Split(response.Headers["Set-Cookie"] ?? "", ",(?=\\s*[^;,=\\s]+=)").Where(c => c.Trim().Length > 0))
                            try { Cef.CookieStore.SetCookies(uri, Regex.IsMatch(cookie, ";\\s*path=", RegexOptions.IgnoreCase) ? cookie : cookie + "; Path=" + dir); }
                            catch (CookieException) { }
                        var location = response.Headers["Location"];
                        if ((int)response.StatusCode / 100 == 3 && !string.IsNullOrEmpty(location) && redirects < 20)
                        {
                            uri = new Uri(uri, location);
                            url = prefix + (address = uri.AbsoluteUri);
                            continue;
                        }
                        var body = new MemoryStream();
                        response.GetResponseStream().CopyTo(body);
                        // what the engine does not show (an attachment, a type other than text, images, scripts) is downloaded,
                        // named as the attachment names it, else after the address it ends at
                        var disposition = response.Headers["Content-Disposition"] ?? "";
                        if (disposition.StartsWith("attachment", StringComparison.OrdinalIgnoreCase) || !Regex.IsMatch(response.ContentType ?? "", "^(text/|image/|$)|json|javascript|xml", RegexOptions.IgnoreCase))
                        {
                            var name = Regex.Match(disposition, "filename=\"?([^\";]+)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
                            Browser.Control?.RaiseDownload(address, name.Length > 0 ? name : null, body.ToArray(), response.ContentType, asked);
                            return null;
                        }
                        var charset = Regex.Match(response.ContentType ?? "", "charset=[\"']?([^\"';\\s]+)", RegexOptions.IgnoreCase).Groups[1].Value;
                        System.Text.Encoding encoding;
                        try { encoding = charset.Length > 0 ? System.Text.Encoding.GetEncoding(charset) : System.Text.Encoding.UTF8; }
                        catch (ArgumentException) { encoding = System.Text.Encoding.UTF8; }
                        return encoding.GetString(body.ToArray());
                    }
                }
                var handler = Cef.RaiseSchemeRequest(address, Browser, this) as ResourceHandler;
                if (handler?.Stream != null) using (handler) return new StreamReader(handler.Stream).ReadToEnd();
            }
            catch (Exception) { }
            return "";
        }
        public void Dispose() { }
    }

    internal class DownloadCallback : IBeforeDownloadCallback, IDownloadItemCallback
    {
        public string Path; public bool Continued;
        public bool IsDisposed { get; private set; }
        public void Continue(string downloadPath, bool showDialog) { Path = downloadPath; Continued = true; }
        public void Dispose() => IsDisposed = true;
    }

    public class PopupFeatures : IPopupFeatures { public int Width { get; set; } public int Height { get; set; } }
    public class WindowInfo : IWindowInfo
    {
        public IntPtr ParentWindowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public void SetAsChild(IntPtr parentHandle, int left, int top, int right, int bottom) { ParentWindowHandle = parentHandle; Bounds = Rectangle.FromLTRB(left, top, right, bottom); }
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private static int lastDownloadId;
        private int navigations;
        private CefBrowser browser;
        private readonly Dictionary<string, Tuple<object, bool>> jsObjects = new Dictionary<string, Tuple<object, bool>>();

        public ChromiumWebBrowser(string address = "about:blank", IRequestContext requestContext = null)
        {
            Address = address; RequestContext = requestContext;
            BackColor = Color.White;
        }
        public string Address { get; private set; }
        public string Title { get; private set; }
        public IRequestContext RequestContext { get; private set; }
        public IBrowserSettings BrowserSettings { get; set; } = new BrowserSettings();
        public IDisplayHandler DisplayHandler { get; set; }
        public IDownloadHandler DownloadHandler { get; set; }
        public IFindHandler FindHandler { get; set; }
        public IKeyboardHandler KeyboardHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public ILoadHandler LoadHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IRequestHandler RequestHandler { get; set; }
        public bool IsBrowserInitialized => browser != null;
        public bool IsLoading => browser?.IsLoading ?? false;
        public bool CanGoBack => browser?.CanGoBack ?? false;
        public bool CanGoForward => browser?.CanGoForward ?? false;
        public bool CanExecuteJavascriptInMainFrame => browser != null;
        public IReadOnlyDictionary<string, object> BoundObjects => jsObjects.ToDictionary(p => p.Key, p => p.Value.Item1);
        public IReadOnlyList<string> ExecutedScripts { get { var f = (CefFrame)browser?.MainFrame; if (f == null) return new string[0]; lock (f.Scripts) return f.Scripts.ToArray(); } }

        public event EventHandler<AddressChangedEventArgs> AddressChanged;
        public event EventHandler<TitleChangedEventArgs> TitleChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadErrorEventArgs> LoadError;
        public event EventHandler<StatusMessageEventArgs> StatusMessage { add { } remove { } } // no page is drawn, so no link is hovered: no status text comes
        public event EventHandler<IsBrowserInitializedChangedEventArgs> IsBrowserInitializedChanged;

        public IBrowser GetBrowser() => browser;
        public IFrame GetMainFrame() => browser?.MainFrame;
        public IFrame MainFrame => browser?.MainFrame;
        public Task<double> GetZoomLevelAsync() => Task.FromResult(browser?.Zoom ?? 0);
        public void RegisterAsyncJsObject(string name, object objectToBind, bool camelCaseJavascriptNames = true)
        {
            if (jsObjects.ContainsKey(name)) throw new ArgumentException("Object already bound: " + name);
            jsObjects[name] = Tuple.Create(objectToBind, camelCaseJavascriptNames);
        }

        // The browser is made once the control has a window, after the caller has set its handlers (the engine does this
        // asynchronously too); call CreateBrowser() to make it at once.
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            BeginInvoke(new Action(CreateBrowser));
        }
        public void CreateBrowser()
        {
            if (browser != null || IsDisposed) return;
            browser = new CefBrowser(this, false, Address);
            LifeSpanHandler?.OnAfterCreated(this, browser);
            IsBrowserInitializedChanged?.Invoke(this, new IsBrowserInitializedChangedEventArgs(true));
            if (!string.IsNullOrEmpty(Address)) Load(Address);
        }

        public void Load(string url)
        {
            if (browser == null) { Address = url; return; }
            Navigate(url, true);
        }
        public void Reload() => browser?.Reload();

        // As the engine: the load starts at once; the address, title, icon and load end follow once the response is known (on
        // the control's thread), and only for a response that is shown: one handed on as a download leaves the page as it was.
        // A new load (isNew) enters the back/forward list then; a later load drops the ones before it.
        internal void Navigate(string url, bool isNew = false)
        {
            var b = browser;
            var frame = (CefFrame)b.MainFrame;
            var id = ++navigations;
            b.IsLoading = true;
            var loading = new LoadingStateChangedEventArgs(b, b.CanGoBack, b.CanGoForward, true);
            LoadingStateChanged?.Invoke(this, loading);
            LoadHandler?.OnLoadingStateChange(this, loading);
            Task.Run(() => { var at = url; var body = frame.Fetch(ref at); return (Url: at, Body: body); }).ContinueWith(t =>
            {
                try { BeginInvoke(new Action(() => { if (id == navigations && !IsDisposed) Commit(b, frame, t.Result.Url, isNew, t.Result.Body); })); }
                catch (InvalidOperationException) { } // the control is gone
            });
        }
        private void Commit(CefBrowser b, CefFrame frame, string url, bool isNew, string body)
        {
            if (body != null)
            {
                if (isNew)
                {
                    b.History.RemoveRange(b.Index + 1, b.History.Count - b.Index - 1);
                    b.History.Add(url);
                    b.Index = b.History.Count - 1;
                }
                Address = url; frame.Url = url;
                lock (frame.Scripts) frame.Scripts.Clear();
                frame.Source = Task.FromResult(body);
                var start = new FrameLoadStartEventArgs(b, frame);
                LoadHandler?.OnFrameLoadStart(this, start);
                FrameLoadStart?.Invoke(this, start);
                var address = new AddressChangedEventArgs(b, url);
                AddressChanged?.Invoke(this, address);
                DisplayHandler?.OnAddressChanged(this, address);
                // the page's <title> unless empty, else (and for its source) its address
                var named = Regex.Replace(WebUtility.HtmlDecode(Regex.Match(body, "<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value), "\\s+", " ").Trim();
                Title = named.Length > 0 && !url.StartsWith(CefFrame.ViewSource) ? named : url;
                var title = new TitleChangedEventArgs(Title);
                TitleChanged?.Invoke(this, title);
                DisplayHandler?.OnTitleChanged(this, title);
                // a page that names no icon has it at /favicon.ico of its origin
                if (Uri.TryCreate(url, UriKind.Absolute, out var page) && page.Scheme.StartsWith(Uri.UriSchemeHttp))
                    DisplayHandler?.OnFaviconUrlChange(this, b, new List<string> { page.GetLeftPart(UriPartial.Authority) + "/favicon.ico" });
                var end = new FrameLoadEndEventArgs(b, frame, 200);
                LoadHandler?.OnFrameLoadEnd(this, end);
                FrameLoadEnd?.Invoke(this, end);
            }
            b.IsLoading = false;
            var loaded = new LoadingStateChangedEventArgs(b, b.CanGoBack, b.CanGoForward, false);
            LoadingStateChanged?.Invoke(this, loaded);
            LoadHandler?.OnLoadingStateChange(this, loaded);
            Invalidate();
        }

        // A page that cannot be loaded: the engine reports it through LoadError and the LoadHandler.
        public void RaiseLoadError(string failedUrl, CefErrorCode errorCode, string errorText)
        {
            var e = new LoadErrorEventArgs(browser, browser?.MainFrame, errorCode, errorText, failedUrl);
            LoadHandler?.OnLoadError(this, e);
            LoadError?.Invoke(this, e);
        }

        // The main document's response as the engine reports it: OnBeforeBrowse for the navigation, then OnResourceResponse
        // with the status code (e.g. 502/504 from a proxy that cannot reach the server, 404 for a missing page).
        public void RaiseResponse(string url, int statusCode)
        {
            var request = new Request { Url = url };
            RequestHandler?.OnBeforeBrowse(this, browser, browser?.MainFrame, request, true, false);
            RequestHandler?.OnResourceResponse(this, browser, browser?.MainFrame, request, new Response { StatusCode = statusCode });
        }

        // A resource the page loaded (e.g. a call to an API) as the engine reports it, with the response's headers.
        public void RaiseResourceLoadComplete(string url, System.Collections.Specialized.NameValueCollection headers = null, int statusCode = 200)
            => RequestHandler?.OnResourceLoadComplete(this, browser, browser?.MainFrame, new Request { Url = url },
                new Response { StatusCode = statusCode, Headers = headers ?? new System.Collections.Specialized.NameValueCollection() }, UrlRequestStatus.Success, 0);

        // A page opening a window: the LifeSpanHandler decides; unless it cancels, a popup browser is made and reported
        // through OnAfterCreated. Its window is a child of the one the handler named (windowInfo.SetAsChild): a browser
        // control there hosts it as its own browser and loads the target. Returns true when the handler cancelled the popup.
        public bool RaisePopup(string targetUrl, WindowOpenDisposition disposition = WindowOpenDisposition.NewForegroundTab, bool userGesture = true, IPopupFeatures features = null)
        {
            bool noJs = false;
            IWebBrowser newBrowser = null;
            var info = new WindowInfo();
            bool cancel = LifeSpanHandler?.OnBeforePopup(this, browser, browser?.MainFrame, targetUrl, "", disposition, userGesture, features ?? new PopupFeatures(), info, BrowserSettings, ref noJs, out newBrowser) ?? false;
            if (cancel) return true;
            var host = info.ParentWindowHandle == IntPtr.Zero ? null : FromChildHandle(info.ParentWindowHandle) as ChromiumWebBrowser;
            var popup = new CefBrowser(host ?? newBrowser as ChromiumWebBrowser, true, targetUrl);
            if (host != null) { host.browser?.Dispose(); host.browser = popup; }
            LifeSpanHandler?.OnAfterCreated(newBrowser ?? this, popup);
            host?.Load(targetUrl);
            return false;
        }

        // A download the page starts (url: the address after redirects, originalUrl: the one asked for): OnBeforeDownload,
        // then (when the handler continued it with a path) OnDownloadUpdated while in progress and once complete; content,
        // if given, is written to the chosen path.
        public DownloadItem RaiseDownload(string url, string suggestedFileName = null, byte[] content = null, string mimeType = null, string originalUrl = null)
        {
            var item = new DownloadItem { Id = ++lastDownloadId, Url = url, OriginalUrl = originalUrl ?? url, SuggestedFileName = suggestedFileName ?? Path.GetFileName(new Uri(url).LocalPath), MimeType = mimeType, IsValid = true, IsInProgress = true, TotalBytes = content?.Length ?? 0 };
            var cb = new DownloadCallback();
            DownloadHandler?.OnBeforeDownload(this, browser, item, cb);
            if (!cb.Continued || string.IsNullOrEmpty(cb.Path)) return item;
            item.FullPath = cb.Path;
            DownloadHandler?.OnDownloadUpdated(this, browser, item, cb);
            if (content != null) File.WriteAllBytes(cb.Path, content);
            item.ReceivedBytes = item.TotalBytes; item.PercentComplete = 100; item.IsInProgress = false; item.IsComplete = true;
            DownloadHandler?.OnDownloadUpdated(this, browser, item, cb);
            return item;
        }

        // A right click in the page: the MenuHandler fills the menu; with a command the choice is made at once, else the
        // menu is shown at the params' coordinates. Returns the menu as filled.
        public IMenuModel RaiseContextMenu(IContextMenuParams parameters, CefMenuCommand? command = null, CefEventFlags flags = CefEventFlags.None)
        {
            var model = new MenuModel();
            var h = MenuHandler;
            h?.OnBeforeContextMenu(this, browser, browser?.MainFrame, parameters, model);
            if (command != null)
            {
                h?.OnContextMenuCommand(this, browser, browser?.MainFrame, parameters, command.Value, flags);
                h?.OnContextMenuDismissed(this, browser, browser?.MainFrame);
            }
            else if (model.Count > 0)
            {
                var menu = new ContextMenuStrip();
                Fill(menu.Items, model, parameters);
                menu.Closed += (s, e) => h?.OnContextMenuDismissed(this, browser, browser?.MainFrame);
                menu.Show(this, new Point(parameters.XCoord, parameters.YCoord));
            }
            return model;
        }
        private void Fill(ToolStripItemCollection items, MenuModel model, IContextMenuParams p)
        {
            foreach (var i in model.Items)
            {
                if (i.Item2 == null) { items.Add(new ToolStripSeparator()); continue; }
                var m = new ToolStripMenuItem(i.Item2);
                var id = i.Item1;
                m.Click += (s, e) => MenuHandler?.OnContextMenuCommand(this, browser, browser?.MainFrame, p, id, CefEventFlags.None);
                items.Add(m);
            }
        }

        // A page calling a bound object: objectName.methodName(args) as script would, with camelCase names when the object
        // was registered so; arguments are converted to the parameter types, missing optional ones take their defaults.
        public object RaiseJsObjectCall(string objectName, string methodName, params object[] args)
        {
            if (!jsObjects.TryGetValue(objectName, out var bound)) throw new ArgumentException("No object bound as " + objectName);
            var target = bound.Item1;
            args = args ?? new object[0];
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (bound.Item2 ? char.ToLowerInvariant(m.Name[0]) + m.Name.Substring(1) : m.Name) == methodName || m.Name == methodName)
                .FirstOrDefault(m => m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
            if (method == null) throw new MissingMethodException(objectName, methodName);
            var ps = method.GetParameters();
            var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            return method.Invoke(target, values);
        }
        private static object Convert(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            var u = Nullable.GetUnderlyingType(t) ?? t;
            return u.IsEnum ? Enum.ToObject(u, v) : System.Convert.ChangeType(v, u, System.Globalization.CultureInfo.InvariantCulture);
        }

        // A right click in the page raises its menu there: no page is drawn, so no link, image or selection is under it.
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && browser != null) RaiseContextMenu(new ContextMenuParams { PageUrl = Address, XCoord = e.X, YCoord = e.Y });
        }

        protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); e.Handled |= Key(KeyType.RawKeyDown, e); }
        protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); e.Handled |= Key(KeyType.KeyUp, e); }
        private bool Key(KeyType type, KeyEventArgs e)
        {
            var h = KeyboardHandler;
            if (h == null || browser == null) return false;
            var mods = (e.Shift ? CefEventFlags.ShiftDown : 0) | (e.Control ? CefEventFlags.ControlDown : 0) | (e.Alt ? CefEventFlags.AltDown : 0);
            bool shortcut = false;
            return h.OnPreKeyEvent(this, browser, type, (int)e.KeyCode, (int)e.KeyCode, mods, e.Alt, ref shortcut) || h.OnKeyEvent(this, browser, type, (int)e.KeyCode, (int)e.KeyCode, mods, e.Alt);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Address ?? "", Font, new Point(8, 8), Color.Gray);
            var source = browser?.MainFrame is CefFrame f && Address.StartsWith(CefFrame.ViewSource) ? f.Source.Result : "";
            TextRenderer.DrawText(e.Graphics, source, Font, new Rectangle(8, 28, Width - 16, Height - 36), ForeColor, TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && browser != null)
            {
                LifeSpanHandler?.OnBeforeClose(this, browser);
                browser.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
