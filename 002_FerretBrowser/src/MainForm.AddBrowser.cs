/*
 * Creates the browser tabs of the main form and handles their browsers' events. AddNewBrowserTab
 * runs on the UI thread and either selects an open tab with the same URL or inserts a new
 * SuperTabItem. AddNewBrowser then builds the browser control and its SplitContainerEx, attaches
 * the shared handlers and the JavaScript bridge objects, and records the resulting SharpTab in
 * mBrowserTab and in the tab's Tag; AddNewBrowserTab also adds it to mSharpTab. Popups that CEF
 * opens go through the same path and are then bound to CEF's own browser. Context-menu commands
 * are dispatched by ExecMenuCommand, zoom percentages become CEF zoom levels, and the favicon
 * handlers put icons on the tab headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevComponents.DotNetBar;
using System.Drawing;
using CefSharp.WinForms;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using CefSharp;
using FerretBrowser.Handlers;
using FerretBrowser.Controls;
using Helper;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using Ferret.HttpLib.Download;
using FerretBrowser.Common;
using Ferret.HttpLib;
using System.Data.SQLite;
using FerretBrowser.MyHelper;
using FerretBrowser.LxBookmark;
using FerretBrowser.entity;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections;
namespace FerretBrowser
{
    partial class MainForm : DevComponents.DotNetBar.Controls.TabParentForm, IHostCallBack
    {
        #region Add new Browser

        /// <summary>
        /// Hosts a CEF popup as a new tab. newBrowser is set to null, so no separate browser object
        /// is returned and the popup lives in the control created here, returned on the UI thread.
        /// </summary>
        public ChromiumWebBrowserPopup AddNewBrowserTabForPopup(IWebBrowser webBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            userGesture = true;
            newBrowser = null;
            // url "" makes AddNewBrowser load Constants.NewTabURL at first. targetUrl only becomes
            // the referer here, and the parent's RequestContext is reused, so the popup shares its
            // cookies and cache.
            ChromiumWebBrowserPopup newBrowserControl = (ChromiumWebBrowserPopup)this.AddNewBrowserTab("", true, targetUrl, ((ChromiumWebBrowser)webBrowser).RequestContext, true);
            // The control was created on the UI thread, so its Invoke runs the binding there and
            // hands back the same control.
            return (ChromiumWebBrowserPopup)newBrowserControl.Invoke(new Func<ChromiumWebBrowserPopup>(() =>
            {
                SharpTab sharpTab = GetTabByBrowser(newBrowserControl);
                sharpTab.OrigURL = sharpTab.CurURL = targetUrl;
                newBrowserControl.SetBrowser(browser); //必须显式绑定browser 否则不会产生js事件 如openTaskManager()导致不好调试
                Rectangle rc = newBrowserControl.ClientRectangle;
                // CEF is told to draw the popup as a child of the new control's window, covering
                // its whole client rectangle.
                windowInfo.SetAsChild(newBrowserControl.Handle, 0, 0, rc.Right, rc.Bottom);
                newBrowserControl.TitleChanged += Browser_TitleChanged;
                newBrowserControl.AddressChanged += Browser_URLChanged;
                return newBrowserControl;
            }));
        }

        /// <summary>
        /// Marshals to the UI thread and returns the browser of the tab it ends on. A non-home URL
        /// that already has a tab (found by findSuperTabItem) only selects that tab, so callers can
        /// get an existing browser back. url must not be null because Equals is called on it.
        /// </summary>
        public ChromiumWebBrowser AddNewBrowserTab(string url, bool focusNewTab = true,
            string refererUrl = null, IRequestContext requestContext = null, bool isPopup = false)
        {
            return (ChromiumWebBrowser)Invoke(new Func<ChromiumWebBrowser>(() =>
            {
                // Layout stays suspended while the tab and its controls are added. Every return
                // path resumes it, including the early one for a reused tab.
                panelAllPages.SuspendLayout();
                if (!url.Equals(GlobalConfig.HomePage) && !url.Equals(GlobalConfig.HomePage2))
                {
                    SuperTabItem mtab = findSuperTabItem(url);
                    if (mtab != null)
                    {
                        TabPages.SelectedTab = mtab;
                        panelAllPages.ResumeLayout(true);
                        return ((SharpTab)mtab.Tag).webBrowser;
                    }
                }
                SuperTabItem tabStrip = new SuperTabItem()
                {
                    Text = url
                };
                // New tabs go in before the last entry of Tabs, so that entry stays last;
                // IsOnLastTab relies on this by checking Count - 2.
                TabPages.Tabs.Insert(TabPages.Tabs.Count - 1, tabStrip);

                // newStrip keeps the tab most recently created, and AddNewBrowser below receives
                // it.
                this.newStrip = tabStrip;
                if (lxStyleManager != null && (lxStyleManager.TabPredefinedColor != eTabItemColor.Default))
                {
                    tabStrip.PredefinedColor = lxStyleManager.TabPredefinedColor;
                }
                this.CalcTabWidth(true);

                SharpTab sharpTab = AddNewBrowser(this.newStrip, url, requestContext, isPopup);
                sharpTab.RefererURL = refererUrl;
                if (focusNewTab == true)
                {
                    // Focusing is deferred 150 ms through timerReduceFlickerCallback instead of
                    // selecting the tab at once.
                    utils.RunOnceAfter(150, timerReduceFlickerCallback, true);
                }
                panelAllPages.ResumeLayout(true);
                mSharpTab.Add(tabStrip, sharpTab);
                return sharpTab.webBrowser;
            }));
        }
        /// <summary>
        /// Creates a hidden 1-pixel splitter, docked right, that expands and collapses the given
        /// developer-tools panel.
        /// </summary>
        private ExpandableSplitter CreateExpandableSplitter(Control Parent, Control panelDevTool)
        {
            var expSplitter = new ExpandableSplitter
            {
                Dock = DockStyle.Right,
                Size = new Size(1, Parent.Height),
                ExpandableControl = panelDevTool,
                Visible = false,
            };
            return expSplitter;
        }

        /// <summary>
        /// Creates the hidden, zero-width developer-tools panel, docked right. Its Name is
        /// Constants.DevToolContainerName so the panel can be found by that name.
        /// </summary>
        private ControlPanel CreateDevToolsPanel(Control Parent, Lmr lmr)
        {
            var panelDevTool = new ControlPanel(IntPtr.Zero)
            {
                Dock = DockStyle.Right,
                Size = new Size(0, Parent.Height),
                Text = "Ferret Browser DevTool Panel",
                Name = Constants.DevToolContainerName,
                BackColor = Color.White,
                Visible = false
            };

            return panelDevTool;
        }

        //显式new并指定了cachepath的ChromeBrowser(ChromeWinForm)
        private SharpTab AddNewBrowser(SuperTabItem tabItem, string url,
            IRequestContext requestContext = null, bool isPopup = false)
        {
            // An empty URL opens the new-tab page. Every other value is normalised by
            // UrlUtil.PreLoadUrl, and that result is what gets loaded and shown.
            if (url == "")
                url = Constants.NewTabURL;
            var preLoadUrl = UrlUtil.PreLoadUrl(url);
            // A context passed in (for example a popup's parent context) is kept. Otherwise
            // http(s) pages get their own context, with persistent session cookies stored under
            // the cache path GlobalConfig.GetPathCookies gives for the URL. Other schemes use the
            // default context.
            if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase) ||
                url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                //or cef_settings_t.cache_path
                if (requestContext == null)
                    requestContext = new RequestContext(new RequestContextSettings()
                    {
                        PersistSessionCookies = true,
                        CachePath = GlobalConfig.GetPathCookies(url) //选项卡尚未关闭此目录下数据便监听者不释放
                    });
            }
            ChromiumWebBrowser webBrowser = null;
            // Popup tabs get a ChromiumWebBrowserPopup, which AddNewBrowserTabForPopup later binds
            // to CEF's browser. The shared counter gives each control a unique name, e.g.
            // ChromiumWebBrowser3 with browserSplitContainerEx3.
            if (!isPopup)
            {
                webBrowser = new ChromiumWebBrowser(
                    preLoadUrl, requestContext)
                {
                    BrowserSettings = mBrowserSettings,
                    Name = "ChromiumWebBrowser" + (++nBrowserCount),
                    Size = panelAllPages.Size,
                    Dock = DockStyle.Fill,
                };
            }
            else
            {
                webBrowser = new ChromiumWebBrowserPopup(preLoadUrl, requestContext)
                {
                    BrowserSettings = mBrowserSettings,
                    Name = "ChromiumWebBrowserPopup" + (++nBrowserCount),
                    Size = panelAllPages.Size,
                    Dock = DockStyle.Fill,
                };
            }
            // Creates the control's window handle now, before the control is put into the split
            // container.
            webBrowser.CreateControl();
            UrlRequst.AddUrlRequst(preLoadUrl);

            var splitContainer = new SplitContainerEx
            {
                Size = panelAllPages.Size,
                Dock = DockStyle.Fill,
                BackColor = Color.White,
                Name = "browserSplitContainerEx" + nBrowserCount,
            };
            panelAllPages.Controls.Add(splitContainer);
            splitContainer.SetWebBrowser(webBrowser);
            webBrowser.BringToFront();

            tabItem.DoubleClick += tabItem_DoubleClick;
            tabItem.AttachedControl = splitContainer;
            // The tab and its split container point at each other, so OnShowDevTools can compare a
            // container with the selected tab's AttachedControl.
            splitContainer.AttachedControl = tabItem;

            splitContainer.OnShowDevTools += OnShowDevTools;

            tabItem.Tooltip = preLoadUrl;
            // The home tab keeps its own text and image. Other tabs show the URL and the animated
            // wait image until a title and favicon arrive; SetFavIcon only replaces that wait
            // image.
            if (tabItem != homeTab)
            {
                tabItem.Text = preLoadUrl;
                tabItem.Image = this.mWaitGif;
                tabItem.EnableImageAnimation = true;
            }
            InitBrowserEvents(webBrowser);

            SharpTab sharptab = new SharpTab()
            {
                IsOpen = true,
                webBrowser = webBrowser,
                Tab = tabItem,
                OrigURL = preLoadUrl,
                CurURL = preLoadUrl,
                Title = preLoadUrl,
                DateCreated = DateTime.Now,
                SplitContainer = splitContainer
            };
            // mBrowserTab maps the browser control to its SharpTab, and the tab's Tag holds the
            // same object; lookups by browser and by tab depend on both being set.
            mBrowserTab.Add(webBrowser, sharptab);
            tabItem.Tag = sharptab;

            // Bridge objects are registered here, before the page has loaded, and which ones
            // depend on the URL as it was requested.
            RegisterAsyncJsObject(webBrowser, url);
            return sharptab;
        }
        /// <summary>
        /// Only the selected tab's developer tools affect the close button, so events from
        /// background tabs are ignored.
        /// </summary>
        private void OnShowDevTools(SplitContainerEx splitContainer, bool show)
        {
            if (splitContainer == TabPages.SelectedTab.AttachedControl)
            {
                SetCloseDevToolBtnVisibility();
            }
        }

        #endregion
        #region Control Button : Back Forward SetZoom

        /// <summary>
        /// Runs when the delayed-zoom timer fires. -100 marks "no pending zoom". If several delayed
        /// zooms arrive before the timer fires, mZoomLevel holds the last one, and only that one is
        /// applied.
        /// </summary>
        private void timerDelayZoomInCallback(object brow)
        {
            var browser = (IBrowser)brow;
            if (mZoomLevel != -100)
            {
                // Copied to a local first, because the field is reset to -100 right after the
                // InvokeEx call.
                var zoomLevel = mZoomLevel;
                this.InvokeEx(() => //似乎该方法很耗时 能卡住一会
                {
                    browser?.SetZoomLevel(zoomLevel);
                });
            }
            this.mZoomLevel = -100;
        }
        //设置IBrowser.SetZoomLevel 一般的web键盘调整缩放比例
        private double SetZoomPercent(IBrowser browser, double percentage, bool delay = false)
        {
            // The percentage is clamped to 0.5..4.0 and turned into a CEF zoom level, log base
            // 1.2. For example, 1.44 gives level 2, 4.0 about 7.6, and 0.5 about -3.8.
            percentage = percentage > 4.0 ? 4.0 : percentage;
            percentage = percentage < .5 ? .5 : percentage;
            double zoomLevel = Math.Log(percentage, 1.2); //CEF正是使用这个公式
            this.InvokeEx(() =>
            {
                // Without delay the level is set at once. With delay it is stored and applied 200
                // ms later by timerDelayZoomInCallback. Either way the slider shows the clamped
                // percent, e.g. 1.25 gives 125.
                if (!delay) browser?.SetZoomLevel(zoomLevel);
                else
                {
                    mZoomLevel = zoomLevel;
                    mPercentage = percentage;
                    utils.RunOnceAfter(200, timerDelayZoomInCallback, browser, true);
                }
                int percent = (int)(percentage * 100);
                sliderPageZoom.Value = percent;
            });
            // Returns the clamped value, so callers learn what was actually applied.
            return percentage;
        }
        //根据ZoomLevel求算 根据percentage求算 => * 1.2
        internal static double GetPercentByZoomLevel(double zoomLevel)
        {
            return Math.Pow(1.2, zoomLevel);
        }
        #endregion
        /// <summary>
        /// Navigates the current tab. The home and download tabs, view-source URLs and popup
        /// browsers get a new tab instead.
        /// </summary>
        private void LoadUrl(string url)
        {
            if ((TabPages.SelectedTab == homeTab) ||
                TabPages.SelectedTab == downloadTab ||
                url.StartsWith("view-source:") ||
                CurBrowser.IsPopupBrowser(out _))
            {
                AddNewBrowserTab(url);
                return;
            }
            url = UrlUtil.PreLoadUrl(url);
            var browser = CurWebBrowser;
            SetTabTitle(browser, browser?.GetBrowserEx(), "正在加载...");
            browser.Load(url);
            // After a fresh navigation, back is enabled and forward disabled, like a new history
            // entry. The URL is also recorded through UrlRequst.
            SetFormURL(url); // 重载不改变url

            EnableBackButton(true);
            EnableForwardButton(false);
            UrlRequst.AddUrlRequst(url);
        }
        #region Events

        /// <summary>
        /// Exposes C# objects to the page's JavaScript. host, account and metricsPrivate are given
        /// to every browser. bookmarks, bookmarkManagerPrivate, jsHistory and jsSetting go only to
        /// pages whose URL starts with the matching internal page address. Failures are swallowed,
        /// so the tab still opens without its bridges.
        /// </summary>
        private void RegisterAsyncJsObject(ChromiumWebBrowser browser,string url) 
        {
            try
            {
                // bookmarkManagerPrivate is created once and shared by all bookmark pages, so its
                // events are subscribed only that one time.
                if (bookmarkManagerPrivate == null)
                {
                    bookmarkManagerPrivate = new BookmarkManager(bookmarks);
                    this.bookmarkManagerPrivate.DeleteBookmarkTreeEvent += this.OnDeleteBookmarkTree;
                    this.bookmarkManagerPrivate.ImportBookmarksEvent += this.OnImportBookmarks;
                }

                browser.RegisterAsyncJsObject("host", host, true);
                browser.RegisterAsyncJsObject("account", account, true); //具备关键字子集
                browser.RegisterAsyncJsObject("metricsPrivate", metricsPrivate, true);
                if (url.StartsWith(Constants.BookmarkUrl))
                {
                    browser.RegisterAsyncJsObject("bookmarks", bookmarks, true);
                    browser.RegisterAsyncJsObject("bookmarkManagerPrivate", bookmarkManagerPrivate, true);
                }
                if (url.StartsWith(Constants.HistoryUrl))
                {
                    browser.RegisterAsyncJsObject("jsHistory", jsHistory, true);
                }
                if (url.StartsWith(Constants.SettingUrl))
                {
                    browser.RegisterAsyncJsObject("jsSetting", jsSetting, true);
                    // 新开的设置页: 桥的回复不再送到先前(可能已关闭)的设置页, 改在其首次调用时取当前网页
                    jsSetting.SetFrame(null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// After a bookmark import, the current page is reloaded on the UI thread to show the new
        /// data.
        /// </summary>
        private void OnImportBookmarks()
        {
            this.InvokeEx(() =>
            {
                CurBrowser?.Reload();
            });
        }
        //bookmarks::delete_bookmark_tree_function
        private void OnDeleteBookmarkTree(List<long> ids)
        {
            this.InvokeEx(() =>
            {
                CurBrowser?.Reload();
            });
        }
        /// <summary>
        /// Removes the ButtonItems whose Tag, read as a long, is in ids. Matches are collected
        /// first and removed afterwards with RemoveRange, because the collection cannot change
        /// while it is being enumerated. A null or empty ids list does nothing.
        /// </summary>
        private void RemoveItems(SubItemsCollection subItems, List<long> ids)
        {
            try
            {
                if (ids != null && ids.Count > 0)
                {
                    var remove = new List<BaseItem>();
                    foreach (object subItem in subItems)
                    {
                        var item = subItem as ButtonItem;
                        if (item != null && item.Tag != null)
                        {
                            var id = item.Tag.ToString().ToLong();
                            if (ids.Contains(id))
                            {
                                remove.Add(item);
                            }
                        }
                    }
                    if (remove.Count > 0)
                    {
                        subItems.RemoveRange(remove.ToArray());
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// With isInit true, the form's shared handler instances and the event handlers are
        /// attached. With false, the handlers are cleared and the same events are detached, so one
        /// browser can be wired and unwired with one call.
        /// </summary>
        private void InitBrowserEvents(ChromiumWebBrowser browser, bool isInit = true)
        {
            browser.DownloadHandler = isInit ? dHandler : null; //回调计数翻倍 (第一次被浪费了)
            browser.MenuHandler = isInit ? mHandler : null;
            browser.LifeSpanHandler = isInit ? lHandler : null;
            browser.KeyboardHandler = isInit ? kHandler : null;
            browser.RequestHandler = isInit ? rHandler : null;
            browser.DisplayHandler = isInit ? mDisplayHandler : null;
            browser.LoadHandler = isInit ? loadHandler : null;
            browser.FindHandler = isInit ? findHandler : null;
            if (isInit)
            {
                browser.StatusMessage += Browser_StatusMessage;
                browser.LoadingStateChanged += Browser_LoadingStateChanged;
                browser.TitleChanged += Browser_TitleChanged; //实现在标签头显示标题
                browser.LoadError += Browser_LoadError;
                browser.IsBrowserInitializedChanged += OnIsBrowserInitializedChangedXp;
            }
            else
            {
                browser.StatusMessage -= Browser_StatusMessage;
                browser.LoadingStateChanged -= Browser_LoadingStateChanged;
                browser.TitleChanged -= Browser_TitleChanged; //实现在标签头显示标题
                browser.LoadError -= Browser_LoadError;
            }
        }
        private void OnIsBrowserInitializedChanged(object sender, EventArgs e) //new version cefsharp no use!
        {
            var chrome = (ChromiumWebBrowser)sender;
            this.OnBrowserInitializedChanged(sender, chrome.IsBrowserInitialized);
        }
        private void OnIsBrowserInitializedChangedXp(object sender, IsBrowserInitializedChangedEventArgs args)
        {
            this.OnBrowserInitializedChanged(sender, args.IsBrowserInitialized);
        }
        /// <summary>
        /// When a browser becomes ready, the Do Not Track preference is turned on in its request
        /// context and all preferences are read back.
        /// </summary>
        private void OnBrowserInitializedChanged(object sender, bool IsBrowserInitialized)
        {
            if (IsBrowserInitialized)
            {
                var browser = (ChromiumWebBrowser)sender;
                var requestContext = browser.GetBrowserEx().GetHost().RequestContext;
                string error = null;
                requestContext.SetPreference("enable_do_not_track", true, out error);
                var all = requestContext.GetAllPreferences(true);
                var enableDoNotTrack = (bool)all["enable_do_not_track"];
                // A message hook is installed on the browser's widget window. On a mouse
                // activation it posts a non-client left-button-down to the window given in the
                // message's WParam, which for that message is the top-level window.
                ChromeWidgetMessageInterceptor.SetupLoop(browser, (message) =>
                {
                    if (message.Msg == 33) //WM_MOUSEACTIVATE
                    {
                        wApi.PostMessage(message.WParam, 161 /*WM_NCLBUTTONDOWN*/, 0, 0);
                    }
                });
            }
        }
        private void OnBrowserKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        //菜单命令响应 重命名菜单项字符串意味着 该函数将不会再响应相关操作
        private bool OnContextMenuCommand(IWebBrowser webBrowser, IBrowser browser,
            IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            bool handled = false;
            try
            {
                handled = ExecMenuCommand(webBrowser, browser, frame, parameters,
                    commandId, eventFlags); //有时两个自定义菜单项通知父框架
            }
            catch (Exception)
            {
            }
            return handled;
        }

        //菜单命令实现 这里就是很多逻辑 也没什么优雅方法 最好都封装为自定义类方法
        private bool ExecMenuCommand(IWebBrowser webBrowser, IBrowser browser,
            IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            bool handled = false;
            switch (commandId)
            {
                case CefMenuCommand.OpenDevTools:
                    {
                        // The developer tools open at the mouse position of the right-click.
                        OpenDeveloperTools(webBrowser, browser, parameters.XCoord, parameters.YCoord);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.CloseDevTools:
                    {
                        // the tools close with the tab's panel that OpenDeveloperTools opened for them
                        this.InvokeEx(() => GetTabByBrowser(webBrowser, browser)?.SplitContainer.CloseDevTools());
                        handled = true;
                        break;
                    }
                case CefMenuCommand.SaveVideoAs:
                    {
                        UrlSaveAs(browser, parameters.PageUrl, parameters.SourceUrl,
                            parameters.MediaType, true);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.OpenByIE:
                    {
                        // The page is opened in the hidden IE WebBrowser control. Its Tag records
                        // which command started the navigation.
                        var url = parameters.PageUrl;
                        this.InvokeEx(() =>
                        {
                            webBrowserIe.Visible = false;
                            webBrowserIe.Tag = (int)CefMenuCommand.OpenByIE;
                            webBrowserIe.Navigate(url);
                        });
                        handled = true;
                        break;
                    }
                case CefMenuCommand.SaveImageAs:
                    {
                        UrlSaveAs(browser, parameters.SourceUrl, parameters.LinkUrl,
                            parameters.MediaType, false);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.CopyPicUrl:
                    {
                        // Copying an image URL is done by running a script from the JS folder in
                        // the clicked frame, not in C#.
                        var getImageCmd = this.JsFullUrl("getImageCmd.js");
                        this.InjectionJs(frame, getImageCmd);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.OpenImageInNewTab:
                    {
                        // The image opens in a new tab, with the frame's URL passed as the
                        // referer.
                        this.AddNewBrowserTab(parameters.SourceUrl, true, frame.Url);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.SaveLinkAs:
                    {
                        UrlSaveAs(browser, parameters.LinkUrl, parameters.PageUrl,
                            parameters.MediaType, false);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.DownloadSave:
                    {
                        UrlSaveAs(browser, parameters.LinkUrl, parameters.PageUrl,
                            parameters.MediaType, false);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.PrintOut:
                    {
                        UrlSaveAsPdf(browser, parameters.PageUrl);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.CopyLink:
                    {
                        // Clipboard.SetText rejects null, so an empty string is used when there is
                        // no link or selection. The image URL below is passed as it is.
                        System.Windows.Forms.Clipboard.SetText(parameters.LinkUrl ?? "");
                        handled = true;
                        break;
                    }
                case CefMenuCommand.CopyImageLink:
                    {
                        System.Windows.Forms.Clipboard.SetText(parameters.SourceUrl);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.CopyPic:
                    {
                        CopyPicAsync(frame, parameters);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.Copy:
                    {
                        System.Windows.Forms.Clipboard.SetText(parameters.SelectionText ?? "");
                        break;
                    }
                case CefMenuCommand.BaiduSearch:
                    {
                        var word = parameters.SelectionText;
                        // The selected text is copied to a local before marshalling. The search
                        // box is then filled and searched as if its button had been clicked.
                        this.InvokeEx(() =>
                        {
                            tbiSearch.TextBox.Text = word;
                            btiSearch_Click(null, null);
                        });
                        break;
                    }
                case CefMenuCommand.Refresh:
                    {
                        // Reloading an error page would just show the error again. For the
                        // cannot-connect and file-not-found pages, the failed URL (ErrorURL, if
                        // valid) or the tab's original URL is loaded instead. This uses CurTab,
                        // the selected tab.
                        if ((CurTab.CurURL != GlobalConfig.RemoteConfig.CannotConnectURL) &&
                            (CurTab.CurURL != Common.Constants.FileNotFoundURL))
                        {
                            webBrowser.Reload();
                        }
                        else
                        {
                            webBrowser.Load(CurTab.ErrorURL.CheckIfValid(false) ?
                                CurTab.ErrorURL : CurTab.OrigURL);
                        }
                        handled = true;
                        break;
                    }
                case CefMenuCommand.Collections:
                    {
                        BookMarkAddOrDelUrl();
                        handled = true;
                        break;
                    }
                case CefMenuCommand.ViewSource:
                    {
                        ViewSource(parameters.PageUrl);
                        handled = true;
                        break;
                    }
                case CefMenuCommand.AutoCacheFillForm:
                    {
                        OnAutoCacheFillForm();
                        break;
                    }
            }
            return handled;
        }

        /// <summary>
        /// Toggles the global setting for caching and filling in forms, then tells the user its new
        /// state.
        /// </summary>
        private void OnAutoCacheFillForm()
        {
            var isAutoCache = !GlobalConfig.AutoCacheForm;
            GlobalConfig.AutoCacheForm = isAutoCache;

            this.InvokeEx(() =>
            {
                MessageBox.Show("自动缓存/填充表单数据功能已经" +
                    (isAutoCache ? "开启\n" : "关闭\n") + "开启本功能可以帮助我们更好的填写表单数据",
                    "自动缓存/填充表单", MessageBoxButtons.OK, MessageBoxIcon.Information);
            });
        }

        //网页上右击鼠标中的 网页源代码菜单项 -> IE内核查看到的不是HTML 而是浏览器的UI显示的内容
        private void ViewSource(string url)
        {
            try
            {
                // Without a URL, the current main frame's URL is used. The view-source URL always
                // opens in a new tab, as LoadUrl also does.
                if (url == null) 
                    url = CurBrowser.MainFrame.Url;
                var newUrl = "view-source:" + url;
                this.InvokeEx(() =>
                {
                    AddNewBrowserTab(newUrl);
                });
            }
            catch (Exception) { }
        }
        private void ViewSource() { ViewSource(null); }
        /// <summary>
        /// Opens the saved source file in a new tab, using its file URL.
        /// </summary>
        private void OnSaveSourceFinished(string fileName)
        {
            this.InvokeEx(() =>
            {
                AddNewBrowserTab(URLUtils.PathToURL(fileName));
            });
        }

        /// <summary>
        /// A data:image URL is decoded locally, with nothing downloaded. Any other image is
        /// downloaded with the frame's URL passed along, and the callback sets the clipboard on the
        /// UI thread.
        /// </summary>
        private void CopyPicAsync(IFrame frame, IContextMenuParams state)
        {
            if (state.SourceUrl.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase))
            {
                var bitmap = ImgHelper.Base64StringToImage(state.SourceUrl);
                if (bitmap != null) System.Windows.Forms.Clipboard.SetImage(bitmap);
                return;
            }
            HttpUtilAsync.DownloadImage(state.SourceUrl, (img) =>
            {
                this.InvokeEx(() =>
                {
                    Clipboard.SetImage(img);
                });
            }, frame.Url);
        }

        private void CopyPic_bak(IFrame frame, IContextMenuParams state)
        {
            // The script finds the first img element whose src equals the URL, selects it and runs
            // the page's Copy command. If no element matches, nothing is copied.
            var callJs = "LxCopyImg('" + state.SourceUrl + "');";
            var func = "function LxCopyImg(a){a=LxfindImg(a);if(null!=a){window.getSelection().removeAllRanges();var b=window.getSelection(),c=document.createRange();c.selectNode(a);b.addRange(c);document.execCommand('Copy');b.removeAllRanges()}}function LxfindImg(a){var b=null,c=document.body.getElementsByTagName('img');for(i=0;i<c.length&&(b=c[i],b.src!=a);i++);return b};";
            frame.ExecuteJavaScriptAsync(callJs + func, frame.Url, 0);
        }

        /// <summary>
        /// Each favicon URL of the page is downloaded. Images that decode at 12x12 are saved to
        /// NaviStation under the URL's domain and shown on the tab header on the UI thread. The
        /// home tab keeps its own image, and when several URLs are given, the last to arrive wins.
        /// </summary>
        private void OnFaviconUrlChange(IWebBrowser webBrowser, IBrowser browser, IList<string> urls)
        {
            //要创建标签后 加载网页时才确定目录 才会有icon
            if (urls != null && urls.Count > 0)
            {
                var sti = GetSuperTabItem((ChromiumWebBrowser)webBrowser); //标签头上Image
                if (sti != homeTab)
                {
                    foreach (var url in urls)
                    {
                        var file = FileHelper.TempFileName;
                        HttpUtil.DownloadToBytes(url, (buffer) =>
                        {
                            if (buffer != null && buffer.Length > 0)
                            {
                                //图像缩略图
                                Image favIcon = FavIconHelper.BytesToImage(buffer,
                                    12, 12);
                                if (sti != null && favIcon != null)
                                {
                                    NaviStation.SaveFavIcon(-1, FavIconHelper.GetDomainByUrl(url), buffer);
                                    Invoke(new Action(() =>
                                    {
                                        sti.Image = favIcon;
                                    }));
                                }
                            }
                        }, null);
                    }
                }
            }
        }
        /// <summary>
        /// Async variant that downloads each favicon to a temp file, makes an image at FavIconWidth
        /// x FavIconHeight and sets it on the tab header.
        /// </summary>
        private async void OnFaviconUrlChange_bak(IWebBrowser webBrowser, IBrowser browser, IList<string> urls)
        {
            //fix TEEM解码 ProcessImageForCache failed for 2660 SkFilterQuality
            if ((urls != null) && (urls.Count > 0))
            {
                var chrome = (ChromiumWebBrowser)webBrowser;
                SuperTabItem tabStrip = GetSuperTabItem(chrome); //标签头上Image
                if (tabStrip != homeTab)
                {
                    foreach (var url in urls)
                    {
                        var file = FileHelper.TempFile;
                        if (await HttpUtil.DownloadImageFileAsync(url, file))
                        {
                            //图像缩略图
                            Image favIcon = FileHelper.FileToImage(file, FavIconWidth, FavIconHeight);
                            if (tabStrip != null && favIcon != null)
                            {
                                tabStrip.Image = favIcon;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Downloads an image to a temp file, loads it and deletes the file. The result is null
        /// when the download fails.
        /// </summary>
        private async Task<Image> DownloadImageTaskAsync(string url, IWebBrowser webBrowser)
        {
            Image img = null;
            var file = FileHelper.TempFile;
            if (await HttpUtil.DownloadImageFileAsync(url, file))
            {
                img = FileHelper.FileToImage(file);
                FileHelper.TryDeleteFile(file);
            }
            return img;
        }
        /// <summary>
        /// Only replaces the loading image. It takes the icon stored for the URL, or else the
        /// stored icon of a fixed fallback domain, so icons that already arrived are kept.
        /// </summary>
        private void SetFavIcon(string url, IWebBrowser webBrowser)
        {
            SuperTabItem tabStrip = GetSuperTabItem((ChromiumWebBrowser)webBrowser); //标签头上Image
            if (tabStrip?.Image == this.mWaitGif)
            {
                this.InvokeEx(() =>
                {
                    tabStrip.Image = FavIconHelper.GetFaviconByUrlFromDb(url, 12, 12) ??
                        FavIconHelper.GetFaviconByUrlFromDb("lxbrowser.com", 12, 12);
                });
            }
        }
        /// <summary>
        /// Scans every NaviStation row and clears any FavIcon whose bytes FavIconHelper cannot turn
        /// into an image. All such rows are cleared in one UPDATE; for example, IDs 3 and 7 give
        /// "... where ID in (3,7)".
        /// </summary>
        private static void ClearInvalidIconFromDB()
        {
            SQLiteDataReader reader = null;
            List<long> ids = new List<long>();
            string sql = "select ID,FavIcon from NaviStation ";
            reader = SQLiteHelper.GetReader(sql);
            while (reader.Read())
            {
                var val = reader["FavIcon"];
                val = reader["FavIcon"];
                string curID = reader["ID"].ToString();
                if (!(val is DBNull))
                {
                    var tempFile = FileHelper.CreateNewFileStream(CommonSettings.DefaultSavePath + "icos\\" + curID + ".ico");
                    if (FavIconHelper.BytesToImage((byte[])val) == null)
                    {
                        ids.Add(curID.ToLong());
                    }
                }
            }

            //删除无法转换的RawFormat
            if (ids.Count > 0)
            {
                string idsName = string.Join(",", ids);
                sql = "update NaviStation set FavIcon=null where ID in (" + idsName + ")";
                SQLiteHelper.ExecuteNonQuery(SQLiteHelper.GetDBConnection(), sql);
            }
        }

        #endregion

        public void RefreshActiveTab()
        {
            CurBrowser?.Reload();
        }

        /// <summary>
        /// A new blank tab opens the second home page.
        /// </summary>
        public void AddNewBrowserTab()
        {
            AddNewBrowserTab(GlobalConfig.HomePage2);
        }

        public void CloseActiveTab()
        {
            // The home tab can never be closed this way, and any error in closing is ignored.
            try
            {
                if (TabPages.SelectedTab == homeTab)
                    return;
                if (CurTab != null)
                {
                    TabPages.CloseTab(CurTab.Tab);
                }
            }
            catch (Exception) { }
        }

        private void StopActiveTab()
        {
            CurBrowser.StopLoad();
        }

        private bool IsOnFirstTab()
        {
            return TabPages.SelectedTab == TabPages.Tabs[0];
        }

        /// <summary>
        /// The last real tab is at Count - 2, because AddNewBrowserTab always inserts new tabs
        /// before the final entry.
        /// </summary>
        private bool IsOnLastTab()
        {
            return TabPages.SelectedTab == TabPages.Tabs[TabPages.Tabs.Count - 2];
        }
    }
}
