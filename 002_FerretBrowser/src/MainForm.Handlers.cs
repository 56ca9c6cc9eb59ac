/*
 * Sets up the CEF runtime and the form's responses to browser events. GloballyInitBrowser
 * configures and initializes CEF, creates the shared handler objects whose events feed the methods
 * below, and creates the JS bridge objects and the home tab, so it must run before any tab is
 * added. InitHotkeys binds keys to tab, navigation, zoom and page actions. Popup and close
 * callbacks decide whether to open or close a tab, and load failures send the tab to an error
 * page. Full-screen mode hides the form's panels and restores their saved heights, and a
 * Ctrl+wheel mouse hook drives a delayed zoom shown in tipsPanel.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.entity;
using FerretBrowser.Handlers;
using FerretBrowser.LxAccount;
using FerretBrowser.LxBookmark;
using FerretBrowser.LxSettings;
using FerretBrowser.SyncData;
using Helper;
using Helper.AlvoLin;
using HelperUser;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using CefSharp;
using System.Management;
using Helper.LxUtil;
using lxApp.Bean;
using CefSharp.WinForms;

namespace FerretBrowser
{
    internal partial class MainForm : TabParentForm, IHostCallBack
    {
        #region 函数热键
        /// <summary>
        /// Each call binds an action to a key plus up to three boolean flags whose meaning lies in
        /// KeyboardHandler.AddHotKey. The same key with different flags, such as Escape and Escape
        /// with true, is a separate binding. Plain Escape is given to SetFullScreenEscape,
        /// CloseSearch and StopActiveTab.
        /// </summary>
        private void InitHotkeys()
        {
            KeyboardHandler.AddHotKey(this, OpenSearch, Keys.F3);
            KeyboardHandler.AddHotKey(this, CloseActiveTab, Keys.F4);
            KeyboardHandler.AddHotKey(this, CloseActiveTab, Keys.W, true);
            KeyboardHandler.AddHotKey(this, CloseActiveTab, Keys.Escape, true);
            KeyboardHandler.AddHotKey(this, AddBlankWindow, Keys.N, true);
            KeyboardHandler.AddHotKey(this, AddBlankTab, Keys.T, true);
            KeyboardHandler.AddHotKey(this, RefreshActiveTab, Keys.F5);
            KeyboardHandler.AddHotKey(this, RefreshActiveTab, Keys.R, true);
            KeyboardHandler.AddHotKey(this, RefreshActiveTab, Keys.F5, true);
            KeyboardHandler.AddHotKey(this, AddrFocus, Keys.F6);
            KeyboardHandler.AddHotKey(this, AddrFocus, Keys.D, false, false, true);
            KeyboardHandler.AddHotKey(this, AddrFocus, Keys.L, true);
            KeyboardHandler.AddHotKey(this, SetFullScreen, Keys.F11);
            KeyboardHandler.AddHotKey(this, SetFullScreenEscape, Keys.Escape);

            KeyboardHandler.AddHotKey(this, OpenDeveloperTools, Keys.F12);

            KeyboardHandler.AddHotKey(this, NextTab, Keys.Tab, true);
            KeyboardHandler.AddHotKey(this, PrevTab, Keys.Tab, true, true);
            KeyboardHandler.AddHotKey(this, PrintScreen, Keys.X, true, true);
            KeyboardHandler.AddHotKey(this, OpenSearch, Keys.F, true);
            KeyboardHandler.AddHotKey(this, CloseSearch, Keys.Escape);
            KeyboardHandler.AddHotKey(this, StopActiveTab, Keys.Escape);
            KeyboardHandler.AddHotKey(this, RestoreZoomLevel, Keys.D0, true);
            KeyboardHandler.AddHotKey(this, RestoreZoomLevel, Keys.NumPad0, true);
            KeyboardHandler.AddHotKey(this, CloseAllTabs, Keys.W, true, true);
            KeyboardHandler.AddHotKey(this, ZoomOut, Keys.Subtract, true);
            KeyboardHandler.AddHotKey(this, ZoomOut, Keys.OemMinus, true);
            KeyboardHandler.AddHotKey(this, ZoomIn, Keys.Add, true);
            KeyboardHandler.AddHotKey(this, ZoomIn, Keys.Oemplus, true);
            KeyboardHandler.AddHotKey(this, PrintPage, Keys.P, true);
            KeyboardHandler.AddHotKey(this, PageSaveAs, Keys.S, true);
            KeyboardHandler.AddHotKey(this, ViewSource, Keys.U, true);
            KeyboardHandler.AddHotKey(this, GoBack, Keys.Left, false, false, true);
            KeyboardHandler.AddHotKey(this, GoForward, Keys.Right, false, false, true);
            KeyboardHandler.AddHotKey(this, BookMarkAddOrDelUrl, Keys.D, true);
            KeyboardHandler.AddHotKey(this, OpenHistory, Keys.H, true);
            KeyboardHandler.AddHotKey(this, OpenBookmark, Keys.O, true, true);
            KeyboardHandler.AddHotKey(this, OpenDownloadManager, Keys.J, true);
            KeyboardHandler.AddHotKey(this, PrintScreen, Keys.X, true, true);
        }
        private void GoBack()
        {
            CurBrowser.GoBack();
        }
        private void GoForward()
        {
            CurBrowser.GoForward();
        }
        /// <summary>
        /// Saves the current page, passing the main frame url as both url arguments with the File
        /// media type and the final flag false.
        /// </summary>
        public void PageSaveAs()
        {
            UrlSaveAs(CurBrowser, CurBrowser.MainFrame.Url, CurBrowser.MainFrame.Url, ContextMenuMediaType.File, false);
        }
        public void PrintPage()
        {
            CurBrowser?.GetHost()?.Print();
        }
        /// <summary>
        /// 120 is one wheel notch; SetZoomLevel turns one notch into a 5% step, and ZoomOut passes
        /// -120 for a step down.
        /// </summary>
        public void ZoomIn()
        {
            MouseSetZoomLevel(120);
        }
        public void ZoomOut()
        {
            MouseSetZoomLevel(-120);
        }

        /// <summary>
        /// Walks from the end so that closing a tab does not shift the indices still to be visited.
        /// Index 0 is never closed, the home tab is skipped wherever it sits, and items that are
        /// not SuperTabItem stay.
        /// </summary>
        public void CloseAllTabs()
        {
            for (int i = TabPages.Tabs.Count - 1; i >= 1 && TabPages.Tabs.Count > 1; i--)
            {
                var item = TabPages.Tabs[i];
                if (item != homeTab && item is SuperTabItem)
                {
                    TabPages.CloseTab((SuperTabItem)item);
                }
            }
        }
        public void PrintScreen()
        {
            Common.CutScreen.PrintScrn();
        }
        /// <summary>
        /// Focuses the address box and selects all of its text, so typing replaces the url.
        /// </summary>
        public void AddrFocus()
        {
            mAddrBox.TextBox.Focus();
            mAddrBox.TextBox.SelectionStart = 0;
            mAddrBox.TextBox.SelectionLength = mAddrBox.TextBox.TextLength;
        }

        #endregion

        #region 框架初始化/GloballyInit 类方法

        /// <summary>
        /// Walks panels recursively and gives each Button that has a Tag a tooltip showing the
        /// Tag's text, with 200 ms initial and reshow delays. Controls inside container types other
        /// than Panel are not visited.
        /// </summary>
        public void InitTooltips(Control.ControlCollection parent)
        {
            foreach (Control c in parent)
            {
                if (c is Button btn && btn.Tag != null)
                {
                    var tip = new ToolTip();
                    tip.ReshowDelay = tip.InitialDelay = 200;
                    tip.ShowAlways = true;
                    tip.SetToolTip(btn, btn.Tag.ToString());
                }
                if (c is Panel p)
                {
                    InitTooltips(p.Controls);
                }
            }
        }
        /// <summary>
        /// Order matters. The custom ferretbrowser scheme, command-line switches and cross-origin
        /// whitelist entries are set up before Cef.Initialize, and the handler objects are created
        /// and subscribed afterwards. The home tab is added last, because AddNewBrowser attaches
        /// these handlers and registers the JS objects created just before it.
        /// </summary>
        private void GloballyInitBrowser()
        {
            var settings = new CefSettings();
            SchemeHandlerFactory factory = new SchemeHandlerFactory();
            settings.RegisterScheme(new CefCustomScheme
            {
                SchemeName = "ferretbrowser",
                SchemeHandlerFactory = factory
            });
            settings.LogSeverity = LogSeverity.Disable;
            // With a multi-threaded message loop CEF runs on its own UI thread, which is why the
            // handlers called back into this form marshal with InvokeEx or Invoke.
            settings.MultiThreadedMessageLoop = true;
            settings.UserAgent = Constants.UserAgent;
            settings.IgnoreCertificateErrors = false;
            // Global cache and cookie store; http tabs may get their own RequestContext cache path
            // when AddNewBrowser creates them.
            settings.CachePath = SettingHelper.CacheStoreDirectory;
            settings.PersistSessionCookies = true;
            settings.CefCommandLineArgs["save-page-as-mhtml"] = "1";
            settings.Locale = "zh-CN";
            // The subprocess executable is resolved against the application's base directory.
            settings.BrowserSubprocessPath = FileHelper.GetFullPath(AppDomain.CurrentDomain.BaseDirectory, "Ferret.BrowserSubprocess.exe", "");
            settings.CefCommandLineArgs["disable-gpu"] = "0";
            settings.CefCommandLineArgs["disable-gpu-compositing"] = "0";
            settings.CefCommandLineArgs["enable-webgl"] = "1";
            settings.CefCommandLineArgs["ignore-gpu-blacklist"] = "1";
            settings.CefCommandLineArgs.Remove("allow-file-access-from-files");
            settings.CefCommandLineArgs.Add("run-all-flash-in-allow-mode", "1");
            settings.CefCommandLineArgs["enable-flash"] = "1";//启用Flash插件 
            settings.CefCommandLineArgs.Add("ppapi-flash-version", "27.0.0.187");
            settings.CefCommandLineArgs.Add("enable-media-stream", "1");
            settings.CefCommandLineArgs.Add("allow-outdated-plugins", "1");
            // The switch value is a dll path and a MIME type joined by a semicolon, the form
            // register-pepper-plugins takes.
            string pluginPath = FileHelper.GetFullPath(FileHelper.AppDataPath, "pepflashplayer.dll;application/x-shockwave-flash", "");
            settings.CefCommandLineArgs.Add("register-pepper-plugins", pluginPath);
            settings.PersistSessionCookies = true;
            Cef.EnableHighDPISupport();
            // Each internal page is whitelisted in both singular and plural form, under both the
            // fb and ferretbrowser schemes.
            Cef.AddCrossOriginWhitelistEntry("fb://bookmarks", "fb", "bookmarks", true);
            Cef.AddCrossOriginWhitelistEntry("fb://bookmark", "fb", "bookmark", true);
            Cef.AddCrossOriginWhitelistEntry(Constants.BookmarkUrl + "s", "ferretbrowser", "bookmarks", true);
            Cef.AddCrossOriginWhitelistEntry(Constants.BookmarkUrl, "ferretbrowser", "bookmarks", true);
            Cef.AddCrossOriginWhitelistEntry(Constants.HistoryUrl + "s", "ferretbrowser", "historys", true);
            Cef.AddCrossOriginWhitelistEntry(Constants.HistoryUrl, "ferretbrowser", "history", true);
            Cef.AddCrossOriginWhitelistEntry("http://member.partner-school.example", "http", "partner-school.example", true);
            Cef.Initialize(settings);
            SetCookieManager();
            // One instance of each handler is shared by every browser; their events are routed to
            // methods of this form.
            dHandler = new DownloadHandler(this);
            lHandler = new LifeSpanHandler(this);
            mHandler = new ContextMenuHandler(this);
            kHandler = new KeyboardHandler(this);
            rHandler = new RequestHandler(this);
            mDisplayHandler = new DisplayHandler();
            loadHandler = new Handlers.LoadHandler();
            findHandler = new FindHandler();
            kHandler.CtrlKeyDown += OnBrowserCtrlKeyDown;
            kHandler.CtrlKeyUp += OnBrowserCtrlKeyUp;
            rHandler.CannotConnect += OnCannotConnect;
            rHandler.FileNotFound += OnFileNotFound;
            rHandler.BeforeResourceLoad += OnBeforePostData;
            rHandler.ResourceLoadCompleteEvent += OnResourceLoadCompleteEvent;
            rHandler.ResourceRedirect += OnResourceRedirect;
            lHandler.BeforePopup += OnBeforePopup;
            lHandler.AfterCreated += OnAfterCreated;
            lHandler.OnDoClose += OnDoClose;
            mHandler.ContextMenuCommand += OnContextMenuCommand;
            mDisplayHandler.FaviconUrlChange += OnFaviconUrlChange;
            mDisplayHandler.FullscreenModeChange += OnFullscreenModeChange;
            mDisplayHandler.StatusMessage += OnStatusMessage;
            mDisplayHandler.AddressChanged += Browser_URLChanged;
            dHandler.BeforeDownload += OnBeforeDownload;
            dHandler.DownloadUpdated += OnDownloadUpdated;
            loadHandler.FrameLoadEnd += LoadHandler_FrameLoadEnd;
            loadHandler.FrameLoadStart += LoadHandler_FrameLoadStart;
            loadHandler.LoadError += LoadHandler_LoadError;
            InitDownloads();
            // These bridge objects must exist before the home tab's AddNewBrowser call, because
            // that call registers them with the page.
            host = new HostHandler(this);
            account = new Account();
            metricsPrivate = new Metrics();
            bookmarks = new JsBookmarks();
            jsHistory = new JsHistory();
            jsSetting = new JsSettings();

            // The home tab goes straight through AddNewBrowser rather than AddNewBrowserTab, so it
            // is neither inserted nor looked up, only recorded in mSharpTab.
            var res = AddNewBrowser(homeTab, GlobalConfig.HomePage);
            mSharpTab.Add(homeTab, res);
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Fetches the global cookie manager once after Cef.Initialize; the result is held only in
        /// a local.
        /// </summary>
        private void SetCookieManager()
        {
            ICookieManager manager = CookieManager;
        }
        private ICookieManager CookieManager
        {
            get
            {
                return Cef.GetGlobalCookieManager();
            }
        }
        private void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
        }
        /// <summary>
        /// Every completed resource request is offered to DoUserLogin.
        /// </summary>
        private void OnResourceLoadCompleteEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
            DoUserLogin(request, response);
        }

        /// <summary>
        /// Only responses from the account API origin are inspected. A SignIn Action header
        /// together with a jsonUser header is decrypted with AesUtils, parsed as an
        /// ApplicationUser, and marks the user as logged in; a null decrypt or parse result leaves
        /// the login state as it was. An AdSelector action starts an asynchronous config fetch
        /// whose callback does nothing.
        /// </summary>
        private void DoUserLogin(IRequest request, IResponse response)
        {
            string jsonUser = null;
            string action = null;
            if (IsAccountApiUrl(request.Url))
            {
                action = response?.Headers.Get("Action");
                jsonUser = response.Headers.Get("jsonUser");
                if (jsonUser != null && (action?.Equals("SignIn", StringComparison.OrdinalIgnoreCase)) == true)
                {
                    jsonUser = AesUtils.Decrypt(jsonUser);
                    if (jsonUser != null)
                    {
                        var appUser = JsonHelper.JsonStringToObj<ApplicationUser>(jsonUser);
                        if (appUser != null)
                        {
                            GlobalConfig.AppUser = appUser;
                            GlobalConfig.IsLogin = true;
                        }
                    }
                }
                else if (action?.Equals("AdSelector", StringComparison.OrdinalIgnoreCase) == true)
                {
                    SyncServerInfo.GetPCActiveConfigAsync((PCActiveConfig config) =>
                    {
                    });
                }
            }
        }
        /// <summary>
        /// Compares scheme, host and port only, ignoring case, so any path or query on that origin
        /// matches; a url that is not absolute returns false.
        /// </summary>
        private static bool IsAccountApiUrl(string url)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                && Uri.Compare(uri, new Uri("https://api.vendor.example:8008"), UriComponents.SchemeAndServer,
                    UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }
        private void OnBeforePostData(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request)
        {
        }
        /// <summary>
        /// Popups are bound by ProcessPopupBrowser. For other browsers the SharpTab is found by
        /// control alone, and the new IBrowser is bound to its split container as either the
        /// dev-tools browser or the page browser.
        /// </summary>
        private void OnAfterCreated(IWebBrowser webBrowser, IBrowser browser)
        {
            if (ProcessPopupBrowser(browser))
            {
                return;
            }
            SharpTab st = GetTabByBrowser(webBrowser, null);
            if (browser.IsDevToolsWindow())
            {
                st.SplitContainer.SetDevToolBrowser(browser);
            }
            else
            {
                st.SplitContainer.SetBrowser(browser);

            }
        }
        /// <summary>
        /// Binds a popup's IBrowser to its ChromiumWebBrowserPopup and copies the main frame url
        /// into CurURL when CheckIfValid accepts it. Returns false for a non-popup browser so the
        /// caller goes on.
        /// </summary>
        private bool ProcessPopupBrowser(IBrowser browser)
        {
            bool isPopupBrowser = false;
            if (browser.IsPopupBrowser(out ChromiumWebBrowserPopup cef))
            {
                SharpTab st = GetTabByBrowser(cef, browser);
                if (browser.MainFrame.Url.CheckIfValid(false))
                {
                    st.CurURL = browser.MainFrame.Url;
                }
                cef?.SetBrowser(browser);
                isPopupBrowser = true;
            }
            return isPopupBrowser;
        }
        /// <summary>
        /// Four kinds of popup go to AddNewBrowserTabForPopup and return false, letting CEF create
        /// them natively: popups opened from a popup, about:blank targets, urls in the remote
        /// PopupUrlList, and popups whose features give a width. Anything else returns true, which
        /// cancels CEF's popup, and is reopened as an ordinary focused tab with the opener's
        /// address as referer.
        /// </summary>
        private bool OnBeforePopup(IWebBrowser webBrowser, IBrowser browser, IFrame frame, string targetUrl,
            string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture,
            IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings,
            ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            userGesture = true;
            newBrowser = null;
            // Copying into a new list makes a null configured list behave as an empty one.
            var pop = GlobalConfig.RemoteConfig.PopupUrlList != null ? new List<string>(GlobalConfig.RemoteConfig.PopupUrlList) : new List<string>();
            if (browser.IsPopup
                || targetUrl.IsAboutBlank()
                || pop.Contains(targetUrl ?? "") || (popupFeatures != null && popupFeatures.Width != 0)
            )
            {
                AddNewBrowserTabForPopup(webBrowser, browser, frame, targetUrl,
                     targetFrameName, targetDisposition, userGesture,
                     popupFeatures, windowInfo, browserSettings,
                     ref noJavascriptAccess, out newBrowser);
                return false;
            }
            else
            {
                string referer = webBrowser?.Address;
                if (referer.EndsWith("#"))
                {
                    referer = referer.Substring(0, referer.Length - 1);
                }
                newBrowser = AddNewBrowserTab(targetUrl, true, referer);
                return true;
            }
        }
        /// <summary>
        /// For about:blank targets it parents the native popup into a hidden, zero-size control
        /// created on the browser's UI thread, with the IBrowser in its Tag, and returns false so
        /// CEF goes on creating it. Other urls return true.
        /// </summary>
        private bool ProcessAboutBlank(IWebBrowser webBrowser, IBrowser browser, IFrame frame, string targetUrl,
            string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture,
            IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings,
            ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            userGesture = true;
            newBrowser = null;
            if (targetUrl.IsAboutBlank())
            {
                ((ChromiumWebBrowser)webBrowser).Invoke(new Action(delegate
                {
                    var win = new Control()
                    {
                        Dock = DockStyle.None,
                        Name = "AboutBlankContainer",
                        Tag = browser,
                        Size = new Size(0, 0),
                        Visible = false
                    };
                    // CreateControl gives the control a native handle; the client rectangle is
                    // 0x0, so the popup window gets no visible area.
                    win.CreateControl(); var rect = win.ClientRectangle;
                    windowInfo.SetAsChild(win.Handle, rect.Left, rect.Top, rect.Right, rect.Bottom);
                }));
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// 关闭时触发
        /// </summary>
        /// <param name="webBrowser"></param>
        /// <param name="browser"></param>
        /// <returns></returns>
        private bool OnDoClose(IWebBrowser webBrowser, IBrowser browser)
        {
            bool isDisposed = false;
            try
            {
                isDisposed = browser.IsDisposed;
            }
            catch (Exception)
            {
                //文档页面 处理方式为关闭 IsDisposed HRESULT: 0x8000FFFF 突然退出，不触发CloseTab
            }
            // Dev-tools windows and disposed browsers return false and close normally. A page
            // browser returns true, and this form closes its tab itself after a delay.
            // delayBrowser holds the last control scheduled, so a repeated request for the same
            // control starts no second thread.
            if (browser.IsDevToolsWindow() | isDisposed)
            {
                return false;
            }
            ChromiumWebBrowser cw = browser?.GetWebBrowser();
            if (cw != null && cw != delayBrowser)
            {
                delayBrowser = cw;
                new Thread(DelayClose).Start();
            }
            return true;

        }
        /// <summary>
        /// Waits 100 ms on its own thread, then closes delayBrowser's tab on the UI thread; errors
        /// while closing are swallowed. The field is read when the delegate runs, not when the
        /// close was scheduled.
        /// </summary>
        private void DelayClose()
        {
            Thread.Sleep(100);
            this.InvokeEx(() =>
            {
                if (delayBrowser != null)
                {
                    try
                    {
                        SuperTabItem item = GetSuperTabItem(delayBrowser);
                        TabPages.CloseTab(item);
                    }
                    catch (Exception)
                    {

                    }
                }
            });
        }
        /// <summary>
        /// Releasing Ctrl removes the mouse hook that pressing Ctrl installed, so wheel zoom works
        /// only while Ctrl is held.
        /// </summary>
        private bool OnBrowserCtrlKeyUp(IWebBrowser webBrowser, IBrowser browser)
        {
            UnMouseHook(webBrowser, browser);
            return true;
        }
        private bool OnBrowserCtrlKeyDown(IWebBrowser webBrowser, IBrowser browser)
        {
            SetMouseHook(webBrowser, browser);
            return true;
        }
        /// <summary>
        /// Remembers the failing url in ErrorURL, so the Refresh menu command reloads it instead of
        /// the error page.
        /// </summary>
        private void OnFileNotFound(IWebBrowser webBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            SharpTab st = GetTabByBrowser(webBrowser, browser);
            if (st != null)
            {
                st.ErrorURL = st.CurURL;
            }
        }
        /// <summary>
        /// ErrorURL is only updated here when CurURL already contains the file-not-found page url.
        /// The tab is then sent to the remote cannot-connect page, with the failing url in its path
        /// query parameter. The exception is a failing request for that page itself, which would
        /// otherwise reload it over and over.
        /// </summary>
        private void OnCannotConnect(IWebBrowser webBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            SharpTab st = GetTabByBrowser(webBrowser, browser);
            if (st != null && st.CurURL.Contains(Constants.FileNotFoundURL))
            {
                st.ErrorURL = st.CurURL;
            }
            if (!request.Url.Contains(GlobalConfig.RemoteConfig.CannotConnectURL))
            {
                string js = GlobalConfig.RemoteConfig.CannotConnectURL + "?path=" + request.Url;
                webBrowser.Load(js);
            }
        }
        private void OnStatusMessage(IWebBrowser webBrowser, StatusMessageEventArgs statusMessageArgs)
        {
            var str = statusMessageArgs.Value;
            // Text longer than 64 characters is cut to 64 plus an ellipsis in the label, while Tag
            // keeps the full text.
            lblState.Text = str.Length > 64 ? str.Substring(0, 64) + "…" : str;
            lblState.Tag = statusMessageArgs.Value;
        }
        private void OnFullscreenModeChange(IWebBrowser webBrowser, IBrowser browser, bool fullscreen)
        {
            SetFullScreen(webBrowser, browser, fullscreen);
        }
        public void SetFullScreen()
        {
            // Toggles full screen for the current tab.
            mIsFullscreenMode = !mIsFullscreenMode;
            SetFullScreen(CurWebBrowser, CurBrowser, mIsFullscreenMode);
        }

        public void SetFullScreenEscape()
        {
            // Escape leaves full screen only when it is on; otherwise it does nothing.
            if (mIsFullscreenMode)
            {
                SetFullScreen();
            }
        }

        /// <summary>
        /// Records the mode, then works on the UI thread with resize events paused and layout
        /// suspended. Entering collapses and hides the chrome panels, maximizes or resizes the
        /// window over the screen, stretches the browser's parent chain to the form size and makes
        /// the form topmost. Leaving restores the border, padding and saved heights, re-maximizes
        /// the window and runs ExitFullScreen.js in the main frame.
        /// </summary>
        private void SetFullScreen(IWebBrowser webBrowser, IBrowser browser, bool fullscreen)
        {
            mIsFullscreenMode = fullscreen;

            Instance.InvokeEx(() =>
            {
                var pc = ((ChromiumWebBrowser)webBrowser).Parent;
                PauseResizeEvent();
                SuspendLayout();
                Screen currentScreen = Screen.FromControl((Control)this);
                if (fullscreen)
                {
                    FormBorderStyle = FormBorderStyle.None;
                    if (Padding.Top != pad0.Top)
                    {
                        Padding = pad0;
                    }
                    // Heights are captured only the first time, so they hold the sizes the panels
                    // had before full screen was first entered.
                    if (panelHeight == null)
                    {
                        panelHeight = new PanelHeight();
                        panelHeight.panelBookmarkHeight = panelBookmark.Height;
                        panelHeight.panelAddrSearchHeight = panelAddrSearch.Height;
                        panelHeight.PanelTabHeight = panelTab.Height;
                        panelHeight.PanelStatusHeight = PanelStatus.Height;
                        panelHeight.labelTopHeight = labelTop.Height;
                    }
                    panelBookmark.Height = 0;
                    panelAddrSearch.Height = 0;
                    panelTab.Height = 0;
                    panelTab.Visible = false;
                    PanelStatus.Height = 0;
                    PanelStatus.Visible = false;
                    labelTop.Height = 0;
                    if (WindowState != FormWindowState.Maximized)
                    {
                        WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        // A window that is already maximized does not change state, so it is moved
                        // and resized directly, one pixel larger than the screen in each
                        // dimension.
                        CommonUtil.MoveWindow(Handle, 0, 0, currentScreen.Bounds.Width + 1, currentScreen.Bounds.Height + 1, true);
                    }
                    SetFitSize((ChromiumWebBrowser)webBrowser);
                    TopMost = true;
                }
                else
                {
                    TopMost = false;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    if (Padding.Top != pad1.Top)
                    {
                        Padding = pad1;
                    }
                    panelBookmark.Height = panelHeight.panelBookmarkHeight;
                    panelAddrSearch.Height = panelHeight.panelAddrSearchHeight;
                    panelTab.Height = panelHeight.PanelTabHeight;
                    panelTab.Visible = true;
                    PanelStatus.Height = panelHeight.PanelStatusHeight;
                    PanelStatus.Visible = true;
                    labelTop.Height = panelHeight.labelTopHeight;
                    if (WindowState != FormWindowState.Normal)
                    {
                        // A window that is not Normal is first set to Normal, so that setting
                        // Maximized changes the state again.
                        WindowState = FormWindowState.Normal;
                        WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        WindowState = FormWindowState.Maximized;
                    }
                    var web = (ChromiumWebBrowser)webBrowser;
                    string js = FileHelper.FileToString(".\\JavaScript\\ExitFullScreen.js");
                    webBrowser.GetMainFrame().ExecuteJavaScriptAsync(js, "about:blank", 1);
                }
                ResumeLayout(true);
                ContinueResizeEvent();
            });

        }
        /// <summary>
        /// 设置web充满根窗口
        /// </summary>
        /// <param name="web"></param>
        private void SetFitSize(ChromiumWebBrowser web)
        {
            // Collects the controls from the browser up to, but not including, the form, then
            // sizes them to the form's Size starting from the outermost. ctls is a shared list and
            // is cleared at the end. The walk stops only on reaching this form, so the browser
            // must be inside it.
            for (Control control = web; control != this; control = control.Parent)
            {
                ctls.Add(control);
            }
            for (int i = ctls.Count - 1; i >= 0; i--)
            {
                ctls[i].Size = Size;
            }
            ctls.Clear();
        }
        /// <summary>
        /// Mouse hook callback. A mouse-wheel message (0x020A) while Ctrl is held is consumed by
        /// returning 1; its high-word delta drives the zoom, and the time is noted on the tab.
        /// Everything else, including a case that threw, goes on to CallNextHookEx when the current
        /// tab owns a hook, and returns zero otherwise.
        /// </summary>
        public IntPtr BrowserMouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                if (nCode >= 0 && wParam == (IntPtr)0x020A
                    && (ModifierKeys & Keys.Control) == Keys.Control)
                {
                    var data = (MouseHookStructEx)Marshal.PtrToStructure(lParam, typeof(MouseHookStructEx));
                    MouseSetZoomLevel(data.mouseDataHi);
                    CurTab.LastUseMouseHook = DateTime.Now;
                    return new IntPtr(1);
                }
            }
            catch (Exception)
            {
            }
            if (CurTab.MouseHook != IntPtr.Zero)
            {
                return wApi.CallNextHookEx(CurTab.MouseHook, nCode, wParam, lParam);
            }
            else
            {
                return IntPtr.Zero;
            }
        }
        /// <summary>
        /// Acts only when no zoom is pending (mZoomLevel is -100): it reads the current level
        /// asynchronously and steps from it. While a delayed zoom is pending, further wheel notches
        /// are dropped until timerDelayZoomInCallback clears the marker 200 ms later.
        /// </summary>
        private async void MouseSetZoomLevel(int delta)
        {
            double zoom = mZoomLevel;
            if (mZoomLevel == -100)
            {
                zoom = await CurBrowser.GetZoomLevelAsync();
                SetZoomLevel(delta, zoom);
            }
        }
        /// <summary>
        /// delta / 120 is integer division, so one notch is +1 or -1 and a partial delta such as 60
        /// adds nothing. For example, level 1 is 120%; one notch up gives 1.25, which is applied
        /// after 200 ms at level about 1.224. The clamped percentage is saved with isAllPage set to
        /// 0, and tipsPanel then shows it.
        /// </summary>
        private void SetZoomLevel(int delta, double OldZoomLevel)
        {
            double percent = GetPercentByZoomLevel(OldZoomLevel);
            percent += 0.05 * (delta / 120);
            percent = SetZoomPercent(CurBrowser, percent, true);

            GlobalConfig.WriteKey("isAllPage", "0", false);
            GlobalConfig.WriteKey("percentageValue", string.Format("{0}", percent), false);

            //tipsPanel一定要再主线程里处理            
            this.InvokeEx(() =>
            {
                tipsPanel.MoveToCenter();
                tipsPanel.BackColor = Color.DodgerBlue;
                tipsPanel.ForeColor = Color.White;

                foreach (var item in tipsPanel.Controls)
                {
                    if (item is DevComponents.DotNetBar.LabelX)
                    {
                        var lbl = item as DevComponents.DotNetBar.LabelX;
                        lbl.ForeColor = Color.White;
                    }
                }
                tipsPanel.Text = String.Format("网页缩放:{0}%", (int)(percent * 100));
                tipsPanel.Show();
                // The panel hides itself after 1000 ms.
                tipsPanel.AutoHideInterval = 1000;
                tipsPanel.BringToFront();
            });
        }
        #endregion
    }
}
