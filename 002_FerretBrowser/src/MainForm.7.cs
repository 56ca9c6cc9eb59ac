/*
 * Sets up the browser side of the main form. Hotkeys are bound to form actions, and the embedded
 * Chromium engine is initialized once with a custom scheme, command-line switches and cross-origin
 * whitelist entries. The shared handler objects are then created, their events are wired to
 * methods here, and the home tab is opened. Popups, closes, load failures, status text,
 * full-screen switches and Ctrl+wheel zoom all come back through those events. State shared across
 * calls includes mIsFullscreenMode, panelHeight, delayBrowser and the current tab and browser.
 */
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using FerretBrowser.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stack = System.Collections.Generic.Stack<string>;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.Handlers;
using SharedLibrary.Data;
using System.Threading;
using System.Runtime.InteropServices;
using FerretBrowser.Extensions;
using Helper;
using AutoUpdaterDotNET;
using FerretBrowser.LxBookmark;
using FerretBrowser.LxAccount;
using FerretBrowser.entity;
using FerretBrowser.UpdateInfo;
using Helper.AlvoLin;
using FerretBrowser.LxSettings;
using FerretBrowser.SyncData;
using Sunisoft.IrisSkin;
using FerretBrowser.LxDelayLoad.AdBlocks;
using System.ComponentModel.DataAnnotations;
using FerretBrowser.util;
using lxApp.Bean;

namespace FerretBrowser
{
    internal partial class MainForm : DevComponents.DotNetBar.Controls.TabParentForm, IHostCallBack
    {
        /// <summary>
        /// The same action may be bound to several keys, and several actions share Escape; which of
        /// them runs depends on KeyboardHandler. Calls that omit the three flags rely on
        /// AddHotKey's default values for them.
        /// </summary>
        private void InitHotkeys()
        {
            KeyboardHandler.AddHotKey(this, OpenSearch, Keys.F3, false, false, false);
            KeyboardHandler.AddHotKey(this, CloseActiveTab, Keys.F4, false, false, false);
            KeyboardHandler.AddHotKey(this, CloseActiveTab, Keys.W);
            KeyboardHandler.AddHotKey(this, CloseActiveTab, Keys.Escape);
            KeyboardHandler.AddHotKey(this, AddBlankWindow, Keys.N);
            KeyboardHandler.AddHotKey(this, AddBlankTab, Keys.T);

            KeyboardHandler.AddHotKey(this, RefreshActiveTab, Keys.F5, false, false, false);
            KeyboardHandler.AddHotKey(this, RefreshActiveTab, Keys.R);
            KeyboardHandler.AddHotKey(this, RefreshActiveTab, Keys.F5, true, false, false);

            KeyboardHandler.AddHotKey(this, AddrFocus, Keys.F6, false, false, false);
            KeyboardHandler.AddHotKey(this, AddrFocus, Keys.D, false, false, true);
            KeyboardHandler.AddHotKey(this, AddrFocus, Keys.L);
            KeyboardHandler.AddHotKey(this, SetFullScreen, Keys.F11, false, false, false);
            // Escape also reaches SetFullScreenEscape, which does nothing unless the form is in
            // full-screen mode.
            KeyboardHandler.AddHotKey(this, SetFullScreenEscape, Keys.Escape, false, false, false);
            KeyboardHandler.AddHotKey(this, OpenDeveloperTools, Keys.F12, false, false, false);

            KeyboardHandler.AddHotKey(this, NextTab, Keys.Tab, true, false, false);
            KeyboardHandler.AddHotKey(this, PrevTab, Keys.Tab, true, true, false);

            KeyboardHandler.AddHotKey(this, PrintScreen, Keys.X, true, true, false);


            //search
            KeyboardHandler.AddHotKey(this, OpenSearch, Keys.F, true, false, false);
            KeyboardHandler.AddHotKey(this, CloseSearch, Keys.Escape, false, false, false);
            KeyboardHandler.AddHotKey(this, StopActiveTab, Keys.Escape, false, false, false);

            KeyboardHandler.AddHotKey(this, RestoreZoomLevel, Keys.D0, true, false, false);
            KeyboardHandler.AddHotKey(this, RestoreZoomLevel, Keys.NumPad0, true, false, false);
            KeyboardHandler.AddHotKey(this, CloseAllTabs, Keys.W, true, true, false);

            KeyboardHandler.AddHotKey(this, ZoomOut, Keys.Subtract, true, false, false);
            //兼容左侧和小键盘的的事件
            KeyboardHandler.AddHotKey(this, ZoomOut, Keys.OemMinus, true, false, false);

            KeyboardHandler.AddHotKey(this, ZoomIn, Keys.Add, true, false, false);
            //兼容左侧和小键盘的的事件
            KeyboardHandler.AddHotKey(this, ZoomIn, Keys.Oemplus, true, false, false);

            KeyboardHandler.AddHotKey(this, PrintPage, Keys.P, true, false, false);

            //HTML另存为...
            KeyboardHandler.AddHotKey(this, PageSaveAs, Keys.S, true, false, false);

            //查看源文件
            KeyboardHandler.AddHotKey(this, ViewSource, Keys.U, true, false, false);

            //前进/后退/书签/下载管理器
            KeyboardHandler.AddHotKey(this, GoBack, Keys.Left, false, false, true);
            KeyboardHandler.AddHotKey(this, GoForward, Keys.Right, false, false, true);
            KeyboardHandler.AddHotKey(this, BookMarkAddOrDelUrl, Keys.D, true, false, false);
            KeyboardHandler.AddHotKey(this, OpenHistory, Keys.H, true, false, false);
            KeyboardHandler.AddHotKey(this, OpenBookmark, Keys.O, true, true, false);
            KeyboardHandler.AddHotKey(this, OpenDownloadManager, Keys.J, true, false, false);
            KeyboardHandler.AddHotKey(this, PrintScreen, Keys.X, true, true, false);
        }

        /// <summary>
        /// GoBack and GoForward act on CurBrowser without a null check, so they assume a current
        /// tab exists.
        /// </summary>
        private void GoBack()
        {
            CurBrowser.GoBack();
        }

        private void GoForward()
        {
            CurBrowser.GoForward();
        }
        /// <summary>
        /// The main frame URL is passed to UrlSaveAs as both of its URL arguments, with the file
        /// media type.
        /// </summary>
        public void PageSaveAs()
        {
            string url = CurBrowser.MainFrame.Url;
            
            UrlSaveAs(CurBrowser, url, url, ContextMenuMediaType.File, false);
        }

        /// <summary>
        /// The null-conditional chain makes printing a no-op when there is no current browser or
        /// host.
        /// </summary>
        public void PrintPage()
        {
            CurBrowser?.GetHost()?.Print();
        }

        /// <summary>
        /// Keyboard zoom sends one wheel step of 120 through the same path as Ctrl+wheel, so each
        /// press changes the zoom percent by 0.05.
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
        /// Walks backward from the last tab down to index 1, so closing a tab never shifts an index
        /// that is still to be visited. Index 0 is never visited, homeTab is skipped wherever it
        /// sits, and the loop stops once one tab remains. For example, with four tabs and homeTab
        /// at 0, tabs 3, 2 and 1 are closed.
        /// </summary>
        public void CloseAllTabs()
        {
            for (int index = TabPages.Tabs.Count - 1; index >= 1 && TabPages.Tabs.Count > 1; index--)
            {
                var tab = TabPages.Tabs[index];
                if (tab != homeTab && tab is SuperTabItem sp)
                {
                    TabPages.CloseTab(sp);
                }
            }
        }

        public void PrintScreen()
        {
            CutScreen.PrintScrn();
        }

        /// <summary>
        /// Selecting the whole text after focusing means the next keystroke replaces the current
        /// address.
        /// </summary>
        public void AddrFocus()
        {
            mAddrBox.TextBox.Focus();
            mAddrBox.TextBox.SelectionStart = 0;
            mAddrBox.TextBox.SelectionLength = mAddrBox.TextBox.TextLength;
        }

        /// <summary>
        /// Recurses into Panel children only; buttons nested in other container types get no
        /// tooltip. Only buttons with a non-null Tag get one, and Tag's text is the tip. Each call
        /// creates a new ToolTip per button, so calling this twice attaches a second tooltip.
        /// </summary>
        public void InitTooltips(Control.ControlCollection parent)
        {
            foreach (var item in parent)
            {
                //添加主窗体工具提示
                if (item is Button)
                {
                    var ctr = item as Button;
                    if (ctr.Tag != null)
                    {
                        var tip = new ToolTip();
                        tip.ReshowDelay = tip.InitialDelay = 200;
                        tip.ShowAlways = true;//绕开.Net的坑
                        tip.SetToolTip(ctr, ctr.Tag.ToString());
                    }
                }
                //添加其它容器的工具提示
                if (item is Panel)
                {
                    var c = item as Panel;
                    InitTooltips(c.Controls);
                }
            }
        }

        /// <summary>
        /// Cef.Initialize may run only once per process, so this must be called once, before any
        /// browser tab is created. The handlers made here are shared by every browser, and the home
        /// tab is added last so that it already has them.
        /// </summary>
        private void GloballyInitBrowser()
        {
            var setting = new CefSharp.CefSettings();            
            SchemeHandlerFactory schemeHandlerFactory = new SchemeHandlerFactory();
            // Pages under the ferretbrowser scheme are served by SchemeHandlerFactory; the
            // whitelist entries below grant that scheme cross-origin access.
            setting.RegisterScheme(
                new CefCustomScheme { SchemeName = "ferretbrowser", SchemeHandlerFactory = schemeHandlerFactory }
                );
            setting.LogSeverity = LogSeverity.Disable;
            setting.MultiThreadedMessageLoop = true;
            setting.UserAgent = Constants.UserAgent;
            setting.IgnoreCertificateErrors = false;

            // Disk cache location comes from SettingHelper, so browsing data lives where the
            // settings point.
            setting.CachePath = SettingHelper.CacheStoreDirectory;

            //设置mhtml
            setting.CefCommandLineArgs["save-page-as-mhtml"] = "1";

            //设置语言
            //en-US 英文(美国) fr-FR 法文 zh-CN 中文(简体)
            setting.Locale = "zh-CN";

            // The subprocess executable is resolved next to the application base directory and
            // must exist there for pages to render.
            setting.BrowserSubprocessPath = Helper.FileHelper.GetFullPath(AppDomain.CurrentDomain.BaseDirectory, "Ferret.BrowserSubprocess.exe", "");

            //开启gpu
            setting.CefCommandLineArgs["disable-gpu"] = "0";
            //开启gpu-compositing
            setting.CefCommandLineArgs["disable-gpu-compositing"] = "0";
            //开启webgl渲染
            setting.CefCommandLineArgs["enable-webgl"] = "1";
            //忽略gpu黑名单
            setting.CefCommandLineArgs["ignore-gpu-blacklist"] = "1";
            //不开启file协议读取 -
            setting.CefCommandLineArgs.Remove("allow-file-access-from-files");
            // Add, unlike the indexer, throws if the key is already present, so these switches
            // must not have been set earlier on the same settings object.
            setting.CefCommandLineArgs.Add("run-all-flash-in-allow-mode", "1");
            //开启flash
            setting.CefCommandLineArgs["enable-flash"] = "1";
            //设置 flash版本
            setting.CefCommandLineArgs.Add("ppapi-flash-version", "27.0.0.187");
            //支持 媒体流
            setting.CefCommandLineArgs.Add("enable-media-stream", "1");
            //支持 过期插件
            setting.CefCommandLineArgs.Add("allow-outdated-plugins", "1");
            //注册 flash
            string strPath2 = Helper.FileHelper.GetFullPath(Helper.FileHelper.AppDataPath,
                                                            "pepflashplayer.dll;application/x-shockwave-flash", "");

            setting.CefCommandLineArgs.Add("register-pepper-plugins", strPath2);

            // Session cookies are kept on disk, so logins survive a restart.
            setting.PersistSessionCookies = true;

            Cef.EnableHighDPISupport();
            // Each entry lets pages from the source origin make cross-origin requests to the given
            // scheme and domain, with subdomains allowed by the final true.
            Cef.AddCrossOriginWhitelistEntry("fb://bookmarks", "fb", "bookmarks", true);
            Cef.AddCrossOriginWhitelistEntry("fb://bookmark", "fb", "bookmark", true);
            Cef.AddCrossOriginWhitelistEntry(Constants.BookmarkUrl + "s", "ferretbrowser", "bookmarks", true);//如果改成"chrome"这里需要添加"file"的白名单
            Cef.AddCrossOriginWhitelistEntry(Constants.BookmarkUrl, "ferretbrowser", "bookmarks", true);

            Cef.AddCrossOriginWhitelistEntry(Constants.HistoryUrl + "s", "ferretbrowser", "historys", true);
            Cef.AddCrossOriginWhitelistEntry(Constants.HistoryUrl, "ferretbrowser", "history", true);
            Cef.AddCrossOriginWhitelistEntry("http://member.chinaacc.com", "http", "chinaacc.com", true);
            //Initialize cef with the provided settings
            Cef.Initialize(setting);

            // The global cookie manager is used only after Cef.Initialize has run.
            SetCookieManager();

            // One instance of each handler is created here and reused by every browser that
            // AddNewBrowser creates.
            dHandler = new DownloadHandler(this);
            lHandler = new LifeSpanHandler(this);
            mHandler = new ContextMenuHandler(this);
            kHandler = new KeyboardHandler(this);
            rHandler = new RequestHandler(this);
            mDisplayHandler = new DisplayHandler();
            loadHandler = new LoadHandler();
            findHandler = new FindHandler();

            // 注册全局的Ctrl按键事件
            kHandler.CtrlKeyDown += OnBrowserCtrlKeyDown;
            kHandler.CtrlKeyUp += OnBrowserCtrlKeyUp;

            rHandler.CannotConnect += OnCannotConnect;
            rHandler.FileNotFound += OnFileNotFound;
            rHandler.BeforeResourceLoad += OnBeforePostData;
            rHandler.ResourceLoadCompleteEvent += 
            OnResourceLoadCompleteEvent;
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

            // The script-facing objects are created after Cef.Initialize and before the first
            // browser, which may bind them.
            host = new HostHandler(this);
            account = new Account();
            metricsPrivate = new Metrics();
            bookmarks = new JsBookmarks();
            jsHistory = new JsHistory();
            jsSetting = new JsSettings();

            // 增加初始窗体
            SharpTab tab = AddNewBrowser(homeTab, GlobalConfig.HomePage);
            mSharpTab.Add(homeTab, tab);
        }

        /// <summary>
        /// The true argument asks the cookie store at GlobalConfig.PathCookies to keep session
        /// cookies too, matching PersistSessionCookies above.
        /// </summary>
        private void SetCookieManager()
        {
            //set cookie           
            CefSharp.Cef.GetGlobalCookieManager().SetStoragePath(GlobalConfig.PathCookies, true);
        }

        /// <summary>
        /// Returns the global manager on every access rather than caching it.
        /// </summary>
        private ICookieManager CookieManager => Cef.GetGlobalCookieManager();

        /// <summary>
        /// Leaves newUrl untouched, so redirects go ahead as the server requested.
        /// </summary>
        private void OnResourceRedirect(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response,
                                        ref string newUrl)
        {
        }

        /// <summary>
        /// Every completed resource is passed to DoUserLogin, which checks the URL itself.
        /// </summary>
        private void OnResourceLoadCompleteEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame,
                                                 IRequest request, IResponse response, UrlRequestStatus status,
                                                 long receivedContentLength)
        {

            DoUserLogin(request, response);
        }

        /// <summary>
        /// 根据接口服务器返回的响应头处理用户登录
        /// </summary>
        private void DoUserLogin(IRequest request, IResponse response)
        {
            string jsonUserEnc = null;
            string action = null;
            
            if (request.Url.Contains("https://api.browser-service.example:8008"))
            {
                action = response?.ResponseHeaders.Get("Action");
                jsonUserEnc = response?.ResponseHeaders.Get("jsonUser");
                // The "== true" turns a null action into false, and the comparison ignores case,
                // so "signin" also matches.
                if (jsonUserEnc != null && action?.Equals("SignIn", StringComparison.OrdinalIgnoreCase) == true)
                {
                    jsonUserEnc = AesUtils.Decrypt(jsonUserEnc);

                    if (jsonUserEnc != null)
                    {
                        ApplicationUser u = JsonHelper.JsonStringToObj<ApplicationUser>(jsonUserEnc);
                        if (u != null)
                        {
                            GlobalConfig.AppUser = u;
                            GlobalConfig.IsLogin = true; // 账户登录
                        }
                    }
                }else if (action?.Equals("AdSelector", StringComparison.OrdinalIgnoreCase) == true)
                {
                    // The callback ignores the returned config.
                    SyncServerInfo.GetPCActiveConfigAsync((PCActiveConfig config) =>
                    {
                    });
                }
            }
        }

        private void OnBeforePostData(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request)
        {
        }

        /// <summary>
        /// Popup browsers are handled first and end here. Otherwise the tab is found from the
        /// hosting control, and the native browser goes to its split container as either the
        /// dev-tools pane or the main view.
        /// </summary>
        private void OnAfterCreated(IWebBrowser webBrowser, IBrowser browser)
        {
            if (ProcessPopupBrowser(browser))
            {
                return;
            }
            // The result is used without a null check, so every non-popup browser must belong to a
            // known tab.
            SharpTab tab = GetTabByBrowser(webBrowser);

            if (browser.IsDevToolsWindow())
            {
                tab.SplitContainer.SetDevToolBrowser(browser);
            }
            else
            {
                tab.SplitContainer.SetBrowser(browser);
            }
        }

        /// <summary>
        /// Returns true only when the native browser belongs to a popup control. In that case the
        /// owning tab's CurURL is updated if the popup's URL passes CheckIfValid, and the popup
        /// control is given the native browser.
        /// </summary>
        private bool ProcessPopupBrowser(IBrowser browser)
        {
            bool isPopup = false;
            if (browser.IsPopupBrowser(out ChromiumWebBrowserPopup webPopup))
            {
                SharpTab tab = GetTabByBrowser(webPopup, browser);
                if (browser.MainFrame.Url.CheckIfValid())
                {
                    tab.CurURL = browser.MainFrame.Url;
                }
                webPopup?.SetBrowser(browser);
                isPopup = true;
            }
            return isPopup;
        }

        /// <summary>
        /// Returning false lets Chromium create the popup using the window info that
        /// AddNewBrowserTabForPopup prepares. This path is taken when the opener is itself a popup,
        /// the target is about:blank, or the target is in the remote PopupUrlList. Otherwise it
        /// returns true, cancelling the native popup, and opens the target in a new tab with the
        /// opener's address minus any trailing "#".
        /// </summary>
        private bool OnBeforePopup(IWebBrowser webBrowser, IBrowser browser, IFrame frame, string targetUrl,
                                   string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture,
                                   IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings,
                                   ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {

            userGesture = true; // 这个设置为true, 就不需要点击, 可以一次弹出多个链接
            newBrowser = null;

            // A copy of the remote list is used, and a missing list becomes empty; a null target
            // URL is compared as an empty string.
            List<string> urlFilterList = GlobalConfig.RemoteConfig.PopupUrlList != null ? new List<string>(GlobalConfig.RemoteConfig.PopupUrlList) : new List<string>();

            if (browser.IsPopup || CommonUtil.IsAboutBlank(targetUrl)  || urlFilterList.Contains(targetUrl??""))
            {
                AddNewBrowserTabForPopup(webBrowser, browser, frame, targetUrl, targetFrameName, targetDisposition, userGesture, popupFeatures, windowInfo, browserSettings, ref noJavascriptAccess, out newBrowser);

                return false;
            }
            else
            {
                string url = webBrowser?.Address;
                if (url.EndsWith("#"))
                {
                    // Only one trailing "#" is removed, so "page#" becomes "page".
                    url = url.Substring(0, url.Length - 1);
                }
                
                newBrowser = AddNewBrowserTab(targetUrl, true, url);

                return true;
            }

        }
            
        /// <summary>
        /// 关闭页面
        /// </summary>
        /// <param name="browser"></param>
        /// <returns></returns>
        private bool ProcessAboutBlank(IWebBrowser webBrowser, IBrowser browser, IFrame frame, string targetUrl,
                                       string targetFrameName, WindowOpenDisposition targetDisposition,
                                       bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo,
                                       IBrowserSettings browserSettings, ref bool noJavascriptAccess,
                                       out IWebBrowser newBrowser)
        {
            userGesture = true;
            newBrowser = null;
            //关闭js window.open("about:blank")创建的窗口
            if (CommonUtil.IsAboutBlank(targetUrl))
            {
                ((ChromiumWebBrowser)webBrowser).Invoke(new Action(() =>
                {
                    Control AboutBlankContainer = new Control()
                    {
                        Dock = DockStyle.None,
                        Name = "AboutBlankContainer",
                        Tag = browser,
                        Size = new Size(0, 0),
                        Visible = false
                    };
                    // CreateControl forces the window handle into existence so that Handle is
                    // valid for SetAsChild.
                    AboutBlankContainer.CreateControl();
                    Rectangle rc = AboutBlankContainer.ClientRectangle;
                    windowInfo.SetAsChild(AboutBlankContainer.Handle, rc.Left, rc.Top, rc.Right, rc.Bottom);
                }));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Triggered when a browser component is about to close, close the browser control reference
        /// </summary>
        /// <param name="webBrowser">caller</param>
        /// <param name="browser">The browser object being closed</param>
        private bool OnDoClose(IWebBrowser webBrowser, IBrowser browser)
        {
            try
            {
                browser.IsDisposed.ToString(); // just to check browser if valid
            }
            catch (Exception)
            {
            }

            if (browser.IsDevToolsWindow() || browser.IsDisposed || browser.IsPopup)
            {
                return false;
            }
            
            
                delayBrowser = webBrowser;
                new Thread(new ThreadStart(DelayClose)).Start();
            
            return true;
        }

        /// <summary>
        /// Runs on the worker thread but marshals onto the form's thread through InvokeEx. The
        /// index one before the selected tab is recorded before the closing tab is removed. If that
        /// tab's address contained the account host being checked, the browser at the recorded
        /// index is reloaded. For example, with index 3 selected, the tab at index 2 is reloaded.
        /// Any exception is swallowed, including the out-of-range index when index 0 was selected.
        /// </summary>
        private void DelayClose()
        {
            this.InvokeEx(() =>
            {
                if (delayBrowser != null)
                {
                    try
                    {
                        int curIndex = TabPages.SelectedTabIndex;
                        curIndex -= 1;
                        string url = delayBrowser.Address;
                        SuperTabItem superTabItem = GetSuperTabItem(delayBrowser);
                        TabPages.CloseTab(superTabItem);

                        if (url.Contains("account.youku.com"))
                        {
                            SuperTabItem superTab = (SuperTabItem)TabPages.Tabs[curIndex];
                            ChromiumWebBrowser child = GetWebBrowserBySuperTab(superTab);
                            if (child != null)
                            {
                                child.Reload();// 刷新窗口
                            }
                        }


                    }
                    catch (System.Exception)
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Removing the hook on Ctrl up stops wheel events being intercepted once zoom mode ends.
        /// </summary>
        private bool OnBrowserCtrlKeyUp(IWebBrowser webBrowser, IBrowser browser)
        {
            //uninstall MouseWheelHook when Ctrl key up
            UnMouseHook(webBrowser, browser);
            return true;
        }

        private bool OnBrowserCtrlKeyDown(IWebBrowser webBrowser, IBrowser browser)
        {
            //install MouseWheelHook when ctrl key down
            SetMouseHook(webBrowser, browser);
            return true;
        }

        /// <summary>
        /// The URL that failed is kept in ErrorURL for the error page to use.
        /// </summary>
        private void OnFileNotFound(IWebBrowser webBrowser, IBrowser browser, IFrame frame, IRequest request,
                                    IResponse response)
        {
            SharpTab curSharpTab = GetTabByBrowser(webBrowser, browser);
            if (curSharpTab != null)
            {
                curSharpTab.ErrorURL = curSharpTab.CurURL;
            }
        }

        /// <summary>
        /// ErrorURL is set only when the tab is already on the file-not-found page. The browser is
        /// then sent to the remote cannot-connect page with the failing URL in the path query. The
        /// skip for requests to that page itself keeps a failure of the error page from redirecting
        /// to itself again.
        /// </summary>
        private void OnCannotConnect(IWebBrowser webBrowser, IBrowser browser, IFrame frame, IRequest request,
                                     IResponse response)
        {
            SharpTab curSharpTab = GetTabByBrowser(webBrowser, browser);
            if (curSharpTab != null)
            {
                if (curSharpTab.CurURL.Contains(Constants.FileNotFoundURL))
                {
                    curSharpTab.ErrorURL = curSharpTab.CurURL;
                }
            }

            if (!(request.Url?.Contains(GlobalConfig.RemoteConfig.CannotConnectURL) == true))
            {
                string url = GlobalConfig.RemoteConfig.CannotConnectURL + "?path=" + request.Url;
                webBrowser.Load(url);
            }
        }

        /// <summary>
        /// Long status text is cut to 64 characters plus an ellipsis while the full text stays in
        /// Tag. A 100-character message shows as 65 characters.
        /// </summary>
        private void OnStatusMessage(IWebBrowser webBrowser, StatusMessageEventArgs statusMessageArgs)
        {
            string stateText = statusMessageArgs.Value;
            lblState.Text = stateText.Length > 64 ? stateText.Substring(0, 64) + "…" : stateText;
            lblState.Tag = statusMessageArgs.Value;
        }

        /// <summary>
        /// Page-requested full screen passes the state it wants, and the overload stores it in
        /// mIsFullscreenMode.
        /// </summary>
        private void OnFullscreenModeChange(IWebBrowser webBrowser, IBrowser browser, bool fullscreen)
        {
            SetFullScreen(webBrowser, browser, fullscreen);
        }

        /// <summary>
        /// Toggles the stored mode and applies it to the current tab.
        /// </summary>
        public void SetFullScreen()
        {
            mIsFullscreenMode = !mIsFullscreenMode;

            SetFullScreen(CurWebBrowser, CurBrowser, mIsFullscreenMode);
        }

        /// <summary>
        /// Escape only leaves full screen; it never enters it.
        /// </summary>
        public void SetFullScreenEscape()
        {
            if (mIsFullscreenMode) SetFullScreen(); // Esc 退出全屏
        }

        /// <summary>
        /// The flag is set before the UI work runs on the form's thread. Resize events are paused
        /// and layout is suspended so that collapsing or restoring several panels causes a single
        /// relayout. Exiting restores the heights saved in panelHeight, so full screen must have
        /// been entered at least once first, or panelHeight is still null. Exiting also runs
        /// ExitFullScreen.js in the page.
        /// </summary>
        private void SetFullScreen(IWebBrowser webBrowser, IBrowser browser, bool fullscreen)
        {
            mIsFullscreenMode = fullscreen;
            Instance.InvokeEx(() =>
            {
                var web = webBrowser as ChromiumWebBrowser;
                PauseResizeEvent();
                this.SuspendLayout();
                //获取当前窗体属于哪个显示器上的里的参数
                Screen screen = Screen.FromControl(this);
                if (fullscreen)
                {
                    //全屏,去掉边框，根据缩放将窗体调整为刚好覆盖整个屏幕的大小
                    FormBorderStyle = FormBorderStyle.None;
                    if (this.Padding.Top != pad0.Top) this.Padding = pad0;
                    // Heights are captured only on the first entry, so every exit restores the
                    // values recorded then.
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

                    // 可用高度
                    panelTab.Height = 0;
                    panelTab.Visible = false;

                    PanelStatus.Height = 0;
                    PanelStatus.Visible = false;

                    labelTop.Height = 0;

                    if (this.WindowState != FormWindowState.Maximized)
                    {
                        this.WindowState = FormWindowState.Maximized; // 第一次全屏
                    }
                    else
                    {
                        // When already maximized, the window is moved to the origin and sized one
                        // pixel past the screen in each direction, for example 1921 by 1081 on a
                        // 1920 by 1080 screen.
                        CommonUtil.MoveWindow(this.Handle, 0, 0, screen.Bounds.Width + 1, screen.Bounds.Height + 1, true);
                    }
                    // The browser and its parent containers are stretched to the form's size after
                    // the window has been resized.
                    SetFitSize(web);

                    this.TopMost = true;
                }
                else
                {
                    //退出全屏,重新恢复到原来大小，边框
                    this.TopMost = false;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    if (this.Padding.Top != pad1.Top) this.Padding = pad1;

                    panelBookmark.Height = panelHeight.panelBookmarkHeight;
                    panelAddrSearch.Height = panelHeight.panelAddrSearchHeight;
                    panelTab.Height = panelHeight.PanelTabHeight;
                    panelTab.Visible = true;

                    PanelStatus.Height = panelHeight.PanelStatusHeight;
                    PanelStatus.Visible = true;

                    labelTop.Height = panelHeight.labelTopHeight;

                    // A Normal window is simply maximized. Otherwise it is switched to Normal
                    // first, so that maximizing again reapplies the bounds now that the border is
                    // back.
                    if (this.WindowState == FormWindowState.Normal)
                    {
                        this.WindowState = FormWindowState.Maximized; // 第二次全屏
                    }
                    else
                    {
                        this.WindowState = FormWindowState.Normal;
                        this.WindowState = FormWindowState.Maximized; // 第二次全屏
                    }
                    var web2 = webBrowser as ChromiumWebBrowser;

                    // The script is read from a path relative to the current directory and run
                    // asynchronously in the main frame.
                    string fullJs = Helper.FileHelper.FileToString(".\\JavaScript\\ExitFullScreen.js");
                    web2.GetMainFrame().ExecuteJavaScriptAsync(fullJs, "about:blank", 0);

                }
                // ResumeLayout(true) performs the relayout that was held back while the panels
                // changed.
                this.ResumeLayout(true);

                ContinueResizeEvent();
            });
        }

        /// <summary>
        /// Collects every control from the browser up to, but not including, the form. Each one is
        /// then given the form's size, starting from the outermost, so inner controls are sized
        /// after their containers. The browser must be inside this form, since the walk stops only
        /// on reaching it. ctls is cleared afterwards so the next call starts empty.
        /// </summary>
        private void SetFitSize(ChromiumWebBrowser web)
        {
            //存储上层控件
            Control c = web;
            while (c != this)
            {
                ctls.Add(c);
                c = c.Parent;
            }
            //从当控件开始刷新，使多层的控件容纳区域大小一致
            for (int i = ctls.Count - 1; i >= 0; i--)
            {
                ctls[i].Size = this.Size;
            }
            ctls.Clear();
        }

        /// <summary>
        /// In order to process the scrolling event of the mouse scroll wheel, hook the mouse event. Whenever the mouse is scrolled,
        /// this function will be called.
        /// </summary>
        /// <param name="nCode">Take precedence or not</param>
        /// <param name="wParam">thing like key down, key up....</param>
        /// <param name="lParam">pointer to the mouse hook data</param>
        /// <returns></returns>
        public IntPtr BrowserMouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                //judge if using ctrl with mouse scrolling
                if (nCode >= 0 && wParam == (IntPtr)522 && ModifierKeys == Keys.Control)
                {
                    MouseHookStructEx mhs = (Helper.MouseHookStructEx)Marshal.PtrToStructure(lParam, typeof(MouseHookStructEx));

                    //If ctrl pressing mouse scrolling process.
                    MouseSetZoomLevel(mhs.mouseDataHi);

                    CurTab.LastUseMouseHook = DateTime.Now;

                    return (IntPtr)1;
                }
            }
            catch (System.Exception)
            {
            }

            if (CurTab.MouseHook != IntPtr.Zero)
            {
                return wApi.CallNextHookEx(CurTab.MouseHook, nCode, wParam, lParam);
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Because the method is async void, callers cannot await the zoom change. A null current
        /// level throws before SetZoomLevel is reached.
        /// </summary>
        private async void MouseSetZoomLevel(int delta)
        {
            double? OldZoomLevelTask = await CurBrowser.GetCurrentZoomLevelAsync();
            double OldZoomLevel = OldZoomLevelTask ?? throw new ArgumentNullException();
            SetZoomLevel(delta, OldZoomLevel);
        }

        /// <summary>
        /// The zoom level is converted to a percent and moved by 0.05 per whole step of 120, using
        /// integer division: a delta of 240 adds 0.10, and a delta of 60 adds nothing. For example,
        /// if GetPercentByZoomLevel gives 1.0, a delta of 120 asks for 1.05. The result is saved as
        /// a per-page value and shown briefly in the tips panel.
        /// </summary>
        private void SetZoomLevel(int delta, double OldZoomLevel)
        {
            double percent = GetPercentByZoomLevel(OldZoomLevel);
            percent += 0.05 * (delta / 120);
            // SetZoomPercent returns the percent it actually applied, and that value is the one
            // saved and displayed.
            percent = SetZoomPercent(CurBrowser, percent, true);

            GlobalConfig.WriteKey("isAllPage", "0", false);
            GlobalConfig.WriteKey("percentageValue", string.Format("{0}", percent), false);

            //tipsPanel一定要再主线程里处理            
            this.InvokeEx(() =>
            {
                tipsPanel.MoveToCenter();
                tipsPanel.BackColor = Color.DodgerBlue;
                tipsPanel.ForeColor = Color.White;

                // Child labels are recoloured too, so their text stays readable on the blue
                // background.
                foreach (var item in tipsPanel.Controls)
                {
                    if (item is DevComponents.DotNetBar.LabelX)
                    {
                        var lbl = item as DevComponents.DotNetBar.LabelX;
                        lbl.ForeColor = Color.White;
                    }
                }
                // The percent is truncated to a whole number, so 1.25 shows as 125%.
                tipsPanel.Text = String.Format("网页缩放:{0}%", (int)(percent * 100));
                tipsPanel.Show();
                // The panel hides itself one second after being shown, and each further zoom step
                // shows it again.
                tipsPanel.AutoHideInterval = 1000;
                tipsPanel.BringToFront();
            });
        }
    }
}
