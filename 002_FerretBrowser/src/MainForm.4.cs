/*
 * Creates, finds and sizes the browser tabs of the main window, and handles the page commands
 * reached from them: zoom, context-menu actions, view-source, image copy, wallpaper and whole-page
 * download. AddNewBrowserTab marshals onto the UI thread, reuses a tab already showing the URL,
 * and otherwise inserts a tab item after the selected one. It then calls AddNewBrowser, which
 * builds the Chromium control, wraps it in a SplitContainerEx, wires the shared handlers through
 * InitBrowserEvents and exposes script objects through RegisterAsyncJsObject. Each SharpTab is
 * reachable from its tab item's Tag and from the mBrowserTab and mSharpTab maps, which the lookups
 * depend on. ExecMenuCommand maps numeric context-menu ids to actions, and its return value
 * decides whether the default command still runs.
 */
using CefSharp;
using CefSharp.Handler;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.Extensions;
using FerretBrowser.Forms;
using FerretBrowser.Handlers;
using FerretBrowser.LxAccount;
using FerretBrowser.LxBookmark;
using FerretBrowser.LxJson;
using FerretBrowser.LxMessageHandler;
using FerretBrowser.LxReader;
using FerretBrowser.LxSettings;
using FerretBrowser.LxVideo;
using FerretBrowser.Utils;
using Ferret.HttpLib.Download;
using Helper;
using lxApp.Bean;
using lxDownloadCenter;
using lxJavaScript;
using Newtonsoft.Json.Linq;
using ReactiveAnimation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace FerretBrowser
{
    internal partial class MainForm : TabParentForm, FerretBrowser.Handlers.IHostCallBack
    {
        public void AddBlankWindow()
        {
            // A second process of the same executable is started with no arguments, so it opens as
            // a separate window. Redirecting the standard streams is only allowed with
            // UseShellExecute set to false.
            string fFullName = Application.ExecutablePath;
            Process.Start(new ProcessStartInfo(fFullName, "")
            {
                LoadUserProfile = true,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            });
        }

        /// <summary>
        /// 添加一个空白页签
        /// </summary>
        public void AddBlankTab()
        {
            // An empty URL is replaced with Constants.NewTabURL inside AddNewBrowser. The address
            // box is focused afterwards so the user can type straight away.
            AddNewBrowserTab("");
            MiscUtils.InvokeOnParent(this, new MethodInvoker(delegate ()
            {
                mAddrBox.TextBox.Focus();
            }));
        }

        /// <summary>
        /// Shrinks the fixed tab width so that every tab fits between the plus button and the skin
        /// button, keeping an 80 pixel margin. When bAdd is false (for example after a tab is
        /// closed), narrow tabs may grow back, but never past TAB_INIT_WIDTH.
        /// </summary>
        private void CalcTabWidth(bool bAdd = true)
        {
            int tabsWidth = btnSkin.Location.X - btiPlus.Size.Width - 80;
            // The window is too narrow to give tabs any room, so the current sizes are left as
            // they are.
            if (tabsWidth <= 0)
                return;
            int tabCount = ((CollectionBase)TabPages.Tabs).Count;
            // The width is worked out for the tab count minus one, and nothing changes while that
            // number is 1 or less.
            if (tabCount - 1 <= 1)
                return;

            int tabWidth = TabPages.Tabs[0].Size.Width;
            // Example: tabsWidth 800 with 9 tabs gives 8 slots, and 8 × 120 = 960 exceeds 800, so
            // each tab becomes 800 / 8 = 100 pixels wide.
            if (tabsWidth < (tabCount - 1) * tabWidth)
            {
                tabWidth = (int)((double)tabsWidth / (double)(tabCount - 1));
                TabPages.FixedTabSize = new Size(tabWidth, 0);
            }
            else if (!bAdd && tabWidth < TAB_INIT_WIDTH)
            {
                // Example: with bAdd false, tabsWidth 800, 5 tabs and a current width of 100, the
                // division gives 200, which is then capped at TAB_INIT_WIDTH.
                tabWidth = (int)((double)tabsWidth / (double)(tabCount - 1));
                if (tabWidth > TAB_INIT_WIDTH)
                    tabWidth = TAB_INIT_WIDTH;
                TabPages.FixedTabSize = new Size(tabWidth, 0);
            }
        }

        private DevComponents.DotNetBar.SuperTabItem findSuperTabItem(string url)
        {
            DevComponents.DotNetBar.SuperTabItem existTabItem = null;
            foreach (object cItem in TabPages.Tabs)
            {
                DevComponents.DotNetBar.SuperTabItem item = cItem as DevComponents.DotNetBar.SuperTabItem;
                if (item != null)
                {
                    SharpTab sharpTab = item.Tag as SharpTab;
                    if (sharpTab != null)
                    {
                        if (sharpTab.CurURL == url || sharpTab.CurURL == url + "/" || sharpTab.CurURL == url + "/#0")
                        {
                            existTabItem = item;
                            break;
                        }
                    }
                }
            }
            return existTabItem;
        }

        /// <summary>
        /// Turns a Chromium popup into a new tab. The native popup is hosted inside a
        /// ChromiumWebBrowserPopup control rather than in its own window. newBrowser is always set
        /// to null, and the tab is created with the opener's request context, so the popup shares
        /// its cookies and session.
        /// </summary>
        public ChromiumWebBrowserPopup AddNewBrowserTabForPopup(IWebBrowser webBrowser, IBrowser browser, IFrame frame, string targetUrl, string targetFrameName, WindowOpenDisposition targetDisposition, bool userGesture, IPopupFeatures popupFeatures, IWindowInfo windowInfo, IBrowserSettings browserSettings, ref bool noJavascriptAccess, out IWebBrowser newBrowser)
        {
            userGesture = true;
            newBrowser = null;
            // The target URL is passed as the referer argument, and isPopup true selects the
            // ChromiumWebBrowserPopup type.
            var newBrowserControl = (ChromiumWebBrowserPopup)AddNewBrowserTab("", true, targetUrl, ((ChromiumWebBrowser)webBrowser).RequestContext, true);
            // The control's own thread must run this part, because reading Handle and attaching
            // the native browser have to happen where the control was created.
            return (ChromiumWebBrowserPopup)newBrowserControl.Invoke(new Func<ChromiumWebBrowserPopup>(() =>
            {
                SharpTab newTab = GetTabByBrowser(newBrowserControl, null);
                // OrigURL and CurURL are overwritten with the real target, because the tab was
                // created with an empty URL.
                newTab.OrigURL = newTab.CurURL = targetUrl;
                newBrowserControl.SetBrowser(browser);
                var rect = newBrowserControl.ClientRectangle;
                // Makes the popup's native window a child of the new control, filling its client
                // area.
                windowInfo.SetAsChild(newBrowserControl.Handle, 0, 0, rect.Right, rect.Bottom);
                newBrowserControl.TitleChanged += Browser_TitleChanged;
                newBrowserControl.AddressChanged += Browser_URLChanged;

                return newBrowserControl;
            }));
        }

        /// <summary>
        /// 添加一个浏览网址的页签
        /// </summary>
        /// <param name="url"></param>
        /// <param name="focusNewTab">新产生的网址页签是否获得焦点（放在最上层）</param>
        /// <param name="refererUrl">当新产生的页签网址为外链时，标志来源页面的url</param>
        /// <returns></returns>
        public CefSharp.WinForms.ChromiumWebBrowser AddNewBrowserTab(string url, bool focusNewTab = true, string refererUrl = null, CefSharp.IRequestContext requestContext = null, bool isPopup = false)
        {
            return (CefSharp.WinForms.ChromiumWebBrowser)this.Invoke(new Func<CefSharp.WinForms.ChromiumWebBrowser>(() =>
            {
                // Layout is suspended while the tab and its controls are added, and it is resumed
                // on both return paths.
                panelAllPages.SuspendLayout();

                if (url.Equals(GlobalConfig.HomePage) == false && url.Equals(GlobalConfig.HomePage2) == false)
                {
                    DevComponents.DotNetBar.SuperTabItem item = findSuperTabItem(url);
                    if (item != null)
                    {
                        TabPages.SelectedTab = item;
                        panelAllPages.ResumeLayout(true);
                        return ((SharpTab)item.Tag).webBrowser;
                    }
                }
                newStrip = new DevComponents.DotNetBar.SuperTabItem();
                newStrip.Text = url;
                // The new tab goes directly after the selected tab, not at the end of the strip.
                TabPages.Tabs.Insert(TabPages.Tabs.IndexOf(TabPages.SelectedTab) + 1, newStrip);
                if (lxStyleManager != null && lxStyleManager.TabPredefinedColor != DevComponents.DotNetBar.eTabItemColor.Default)
                    newStrip.PredefinedColor = lxStyleManager.TabPredefinedColor;
                CalcTabWidth(true);

                SharpTab tab = AddNewBrowser(newStrip, url, requestContext, isPopup);
                tab.RefererURL = refererUrl;
                if (focusNewTab)
                {
                    // Bringing the new tab forward is deferred by 150 ms through
                    // timerReduceFlickerCallback rather than done here.
                    utils.RunOnceAfter(150, new Action(timerReduceFlickerCallback));
                }

                panelAllPages.ResumeLayout(true);

                // mSharpTab must be filled after AddNewBrowser, which sets tab.Tag and
                // mBrowserTab; lookups by tab item rely on this entry.
                mSharpTab.Add(newStrip, tab);

                return tab.webBrowser;
            }));
        }

        /// <summary>
        /// The splitter starts hidden, 1 pixel wide and docked right, and it is tied to the
        /// dev-tools panel it expands and collapses.
        /// </summary>
        private ExpandableSplitter CreateExpandableSplitter(Control Parent, Control panelDevTool)
        {
            ExpandableSplitter expandableSplitter = new ExpandableSplitter();
            expandableSplitter.Dock = DockStyle.Right;
            expandableSplitter.Size = new Size(1, Parent.Height);
            expandableSplitter.ExpandableControl = panelDevTool;
            expandableSplitter.Visible = false;
            return expandableSplitter;
        }

        private ControlPanel CreateDevToolsPanel(Control Parent, Lmr lmr)
        {
            // The panel starts with zero width and is hidden until dev tools are shown. Its Name
            // is set to Constants.DevToolContainerName so it can later be found by name.
            ControlPanel panelDevTool = new ControlPanel(IntPtr.Zero);
            panelDevTool.Dock = DockStyle.Right;
            panelDevTool.Size = new Size(0, Parent.Height);
            panelDevTool.Text = "Ferret Browser DevTool Panel";
            panelDevTool.Name = Constants.DevToolContainerName;
            panelDevTool.BackColor = System.Drawing.Color.White;
            panelDevTool.Visible = false;
            return panelDevTool;
        }

        private SharpTab AddNewBrowser(DevComponents.DotNetBar.SuperTabItem tabItem, string url, CefSharp.IRequestContext requestContext = null, bool isPopup = false)
        {
            // An empty URL becomes the new-tab page, and the URL is normalised by
            // UrlUtil.PreLoadUrl before it is used anywhere.
            if (url == "")
                url = Constants.NewTabURL;
            string sFormatUrl = UrlUtil.PreLoadUrl(url);

            CefSharp.WinForms.ChromiumWebBrowser chromiumWebBrowser = null;
            if (isPopup == false)
            {
                var chromium = new CefSharp.WinForms.ChromiumWebBrowser(sFormatUrl, requestContext);
                chromium.BrowserSettings = mBrowserSettings;
                // nBrowserCount is static and is incremented before use. The split container below
                // reuses the same number, so a browser and its container share a suffix.
                chromium.Name = "ChromiumWebBrowser" + (++MainForm.nBrowserCount);
                chromium.Size = this.panelAllPages.Size;
                chromium.Dock = System.Windows.Forms.DockStyle.Fill;
                chromiumWebBrowser = chromium;
            }
            else
            {
                var chromium = new ChromiumWebBrowserPopup(sFormatUrl, requestContext);
                chromium.BrowserSettings = mBrowserSettings;
                chromium.Name = "ChromiumWebBrowserPopup" + (++MainForm.nBrowserCount);
                chromium.Size = this.panelAllPages.Size;
                chromium.Dock = System.Windows.Forms.DockStyle.Fill;
                chromiumWebBrowser = chromium;
            }

            // Forces the control's handle to be created now, before it is placed in the split
            // container.
            chromiumWebBrowser.CreateControl();
            UrlRequst.AddUrlRequst(sFormatUrl);
            var splitContainerEx = new SplitContainerEx();
            splitContainerEx.Size = this.panelAllPages.Size;
            splitContainerEx.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerEx.BackColor = System.Drawing.Color.White;
            splitContainerEx.Name = "browserSplitContainerEx" + nBrowserCount.ToString();
            this.panelAllPages.Controls.Add(splitContainerEx);
            splitContainerEx.SetWebBrowser(chromiumWebBrowser, true);
            chromiumWebBrowser.BringToFront();

            // Tab item and split container point at each other through AttachedControl, which is
            // how OnShowDevTools compares a splitter with the selected tab.
            tabItem.DoubleClick += tabItem_DoubleClick;
            tabItem.AttachedControl = splitContainerEx as Control;
            splitContainerEx.AttachedControl = tabItem;
            splitContainerEx.OnShowDevTools += OnShowDevTools;

            tabItem.Tooltip = sFormatUrl;
            // The home tab keeps its own caption and icon, while other tabs show the URL and an
            // animated wait image until the page title arrives.
            if (tabItem != homeTab)
            {
                tabItem.Text = sFormatUrl;
                tabItem.Image = mWaitGif;
                tabItem.EnableImageAnimation = true;
            }

            InitBrowserEvents(chromiumWebBrowser);
            // SharpTab holds the per-tab state. OrigURL, CurURL and Title all start as the
            // formatted URL.
            var tab = new SharpTab { IsOpen = true, webBrowser = chromiumWebBrowser, Tab = tabItem, OrigURL = sFormatUrl, CurURL = sFormatUrl, Title = sFormatUrl, DateCreated = System.DateTime.Now, SplitContainer = splitContainerEx };
            mBrowserTab.Add(chromiumWebBrowser, tab);
            tabItem.Tag = tab;
            // The unformatted url is passed on, and it decides which page-specific script objects
            // this browser may resolve.
            RegisterAsyncJsObject(chromiumWebBrowser, url);
            return tab;
        }

        private void OnShowDevTools(SplitContainerEx splitContainer,bool show)
        {
            // Only the dev-tools state of the tab on screen affects the close button, so events
            // from background tabs are ignored.
            if (splitContainer == TabPages.SelectedTab.AttachedControl)
                SetCloseDevToolBtnVisibility();
        }

        /// <summary>
        /// Runs after a delayed SetZoomPercent call. -100.0 marks that no zoom is pending. If
        /// several delayed calls come within 200 ms, each one overwrites mZoomLevel, the first
        /// callback applies the latest value and resets the mark, and the remaining callbacks do
        /// nothing.
        /// </summary>
        private void timerDelayZoomInCallback(object brow)
        {
            IBrowser browser = (IBrowser)brow;
            if (this.mZoomLevel != -100.0)
            {
                double newLevel = this.mZoomLevel;
                this.InvokeEx(() =>
                browser?.SetZoomLevel(newLevel));
            }
            this.mZoomLevel = -100.0;
        }

        /// <summary>
        /// Clamps percentage to the range 0.5 to 4 and converts it to a Chromium zoom level with
        /// base 1.2. Example: 1.44 gives level 2 and slider value 144, and 4 gives about 7.6. It
        /// returns the clamped percentage.
        /// </summary>
        private double SetZoomPercent(IBrowser browser, double percentage, bool delay = false)
        {
            if (percentage > 4)
            {
                percentage = 4;
            }
            else if (percentage < 0.5)
            {
                percentage = 0.5;
            }

            double zoomLevel = Math.Log(percentage, 1.2);
            this.InvokeEx(() =>
            {
                if (delay == false)
                {
                    browser?.SetZoomLevel(zoomLevel);
                }
                else
                {
                    this.mZoomLevel = zoomLevel;
                    this.mPercentage = percentage;
                    // With delay set, the level is stored and applied 200 ms later, so quick
                    // repeated changes such as slider drags collapse into one SetZoomLevel call.
                    utils.RunOnceAfter(200, new Action<object>(timerDelayZoomInCallback), browser);
                }

                int value = (int)(percentage * 100);
                this.sliderPageZoom.Value = value;
            });
            return percentage;
        }

        /// <summary>
        /// Inverse of the conversion in SetZoomPercent, for example level 2 gives 1.2² = 1.44,
        /// which is 144%.
        /// </summary>
        private double GetPercentByZoomLevel(double zoomLevel)
        {
            return Math.Pow(1.2, zoomLevel);
        }

        /// <summary>
        /// Opens url in a new tab when the current tab cannot take a navigation (home tab, download
        /// tab or a popup browser) or when the URL is a view-source: URL. Otherwise it loads the
        /// URL in the current browser.
        /// </summary>
        private void LoadUrl(string url)
        {
            if (this.TabPages.SelectedTab == this.homeTab || this.TabPages.SelectedTab == downloadTab ||
                 url.StartsWith("view-source:") || CurBrowser.IsPopupBrowser(out _))
            {
                this.AddNewBrowserTab(url);
            }
            else
            {
                string text = Common.UrlUtil.PreLoadUrl(url);
                this.SetTabTitle(this.CurWebBrowser, CurBrowser, "正在加载...");
                this.CurWebBrowser.Load(text);
                SetFormURL(text);
                // A fresh navigation leaves nothing to go forward to, but makes going back
                // possible.
                EnableBackButton(true);
                EnableForwardButton(false);
                UrlRequst.AddUrlRequst(text);
            }
        }

        /// <summary>
        /// Bookmark manager object is created once and shared by all tabs, and its events reload
        /// the current page. Each browser then resolves script object names on demand. host,
        /// account and metricsPrivate are given to every page, while bookmarks, jsHistory,
        /// jsSetting and bookmarkManagerPrivate only go to tabs whose creation URL starts with the
        /// matching internal page URL.
        /// </summary>
        private void RegisterAsyncJsObject(CefSharp.WinForms.ChromiumWebBrowser browser, string url)
        {
            try
            {
                if (bookmarkManagerPrivate == null)
                {
                    bookmarkManagerPrivate = new LxBookmark.BookmarkManager(bookmarks);
                    bookmarkManagerPrivate.DeleteBookmarkTreeEvent += OnDeleteBookmarkTree;
                    bookmarkManagerPrivate.ImportBookmarksEvent += OnImportBookmarks;
                }
                // url is captured when the tab is created, so a page reached later by navigation
                // in the same tab is still judged by the tab's first URL.
                browser.JavascriptObjectRepository.ResolveObject += (sender, e) =>
                {
                    var repo = e.ObjectRepository;
                    if (e.ObjectName == "host")
                    {
                        // The final true argument registers each object for asynchronous
                        // (promise-based) calls from JavaScript.
                        repo.Register("host", this.host, true);
                    }
                    else
                    if (e.ObjectName == "account")
                    {
                        repo.Register("account", this.account, true);
                    }
                    else
                    if (e.ObjectName == "metricsPrivate")
                    {
                        repo.Register("metricsPrivate", this.metricsPrivate, true);
                    }
                    else
                    if (e.ObjectName == "bookmarks" && url.StartsWith(Constants.BookmarkUrl))
                    {
                        repo.Register("bookmarks", this.bookmarks, true);
                    }
                    else
                    if (e.ObjectName == "jsHistory" && url.StartsWith(Constants.HistoryUrl))
                    {
                        repo.Register("jsHistory", this.jsHistory, true);
                    }
                    else
                    if (e.ObjectName == "jsSetting" && url.StartsWith(Constants.SettingUrl))
                    {
                        repo.Register("jsSetting", this.jsSetting, true);
                        // jsSetting is handed the main frame so it can talk back to the settings
                        // page that requested it.
                        jsSetting.SetFrame(browser.GetMainFrame());
                    }
                    else
                    if (e.ObjectName == "bookmarkManagerPrivate" && url.StartsWith(Constants.BookmarkUrl))
                    {
                        repo.Register("bookmarkManagerPrivate", this.bookmarkManagerPrivate, true);
                    }
                };
            }
            catch (Exception ex)
            {

            }
        }

        private void OnImportBookmarks()
        {
            // Reloading makes the open bookmark page show the imported data, and it runs on the UI
            // thread because the event may come from the script-binding thread.
            this.InvokeEx(() =>
            {
                if (CurBrowser != null)
                    CurBrowser.Reload();
            });
        }

        private void OnDeleteBookmarkTree(List<long> ids)
        {
            this.InvokeEx(() =>
          {
              if (CurBrowser != null)
                  CurBrowser.Reload();
          });
        }

        /// <summary>
        /// Removes the ButtonItems whose Tag, read as a long, is one of ids. Matches are collected
        /// first and then removed in one RemoveRange call, so the collection is not changed while
        /// it is being enumerated. A null or empty ids list removes nothing.
        /// </summary>
        private void RemoveItems(DevComponents.DotNetBar.SubItemsCollection subItems, List<long> ids)
        {
            try
            {
                var newcolitems = new List<DevComponents.DotNetBar.BaseItem>();
                if (ids != null && ids.Count > 0)
                {
                    foreach (var colitem in subItems)
                    {
                        if (colitem is DevComponents.DotNetBar.ButtonItem)
                        {
                            DevComponents.DotNetBar.ButtonItem item = (DevComponents.DotNetBar.ButtonItem)colitem;
                            if (item.Tag != null)
                            {
                                long ID = item.Tag.ToString().ToLong();
                                if (ids.Contains(ID))
                                {
                                    newcolitems.Add(item);
                                }
                            }
                        }
                    }
                    if (newcolitems.Count > 0)
                        subItems.RemoveRange(newcolitems.ToArray());
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Passing isInit false detaches the shared handler objects and the event subscriptions
        /// from a browser, and passing true attaches them. All browsers share the same handler
        /// instances.
        /// </summary>
        private void InitBrowserEvents(CefSharp.WinForms.ChromiumWebBrowser browser, bool isInit = true)
        {
            browser.DownloadHandler = isInit ? dHandler : null;
            browser.MenuHandler = isInit ? mHandler : null;
            browser.LifeSpanHandler = isInit ? lHandler : null;
            browser.KeyboardHandler = isInit ? kHandler : null;
            browser.RequestHandler = isInit ? rHandler : null;
            browser.DisplayHandler = isInit ? mDisplayHandler : null;
            browser.LoadHandler = isInit ? loadHandler : null;
            browser.FindHandler = isInit ? findHandler : null;
            if (isInit)
            {
                browser.StatusMessage += this.Browser_StatusMessage;
                browser.LoadingStateChanged += this.Browser_LoadingStateChanged;
                browser.TitleChanged += this.Browser_TitleChanged;
                browser.LoadError += this.Browser_LoadError;
                browser.IsBrowserInitializedChanged += OnIsBrowserInitializedChanged;
            }
            else
            {
                browser.StatusMessage -= this.Browser_StatusMessage;
                browser.LoadingStateChanged -= this.Browser_LoadingStateChanged;
                browser.TitleChanged -= this.Browser_TitleChanged;
                browser.LoadError -= this.Browser_LoadError;
            }
        }

        private void OnIsBrowserInitializedChanged(object sender, EventArgs e)
        {
            var browser = (ChromiumWebBrowser)sender;
            OnBrowserInitializedChanged(sender, browser.IsBrowserInitialized);
        }

        /// <summary>
        /// Once the native browser exists, it sets the enable_do_not_track preference on its
        /// request context. It then starts intercepting window messages of the Chrome widget.
        /// </summary>
        private void OnBrowserInitializedChanged(object sender, bool IsBrowserInitialized)
        {
            if (IsBrowserInitialized)
            {
                var browser = (ChromiumWebBrowser)sender;
                var requestContext = browser.GetBrowserEx().GetHost().RequestContext;
                string error;
                requestContext.SetPreference("enable_do_not_track", true, out error);
                bool enableDoNotTrack = (bool)requestContext.GetAllPreferences(true)["enable_do_not_track"];
                ChromeWidgetMessageInterceptor.SetupLoop(browser, (message) =>
                {
                    if (message.Msg == 33)
                    {
                        // Posts a message to the window whose handle the intercepted message
                        // carries in WParam.
                        wApi.PostMessage(message.WParam, 161, 0, 0);
                    }
                });
            }
        }

        private void OnBrowserKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Any exception from ExecMenuCommand is discarded and reported as not handled, so Chromium
        /// falls back to its default behaviour.
        /// </summary>
        private bool OnContextMenuCommand(IWebBrowser webBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            bool handled = false;
            try
            {
                handled = ExecMenuCommand(webBrowser, browser, frame, parameters, commandId, eventFlags);
            }
            catch (Exception ex)
            {

            }
            return handled;
        }

        //返回true取消执行默认类似，false的话将执行默认命令
        private bool ExecMenuCommand(IWebBrowser webBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            string url, word;
            bool handled = false;
            // Case values are the custom menu ids set on the context menu. Cases that leave
            // handled false (226, 224, 250, 251 and the empty ones) let the default command run as
            // well.
            switch ((int)commandId)
            {
                case 239: //OPEN_DEVELOPER_TOOLS
                    OpenDeveloperTools(webBrowser, browser, parameters.XCoord, parameters.YCoord);
                    handled = true;
                    break;
                case 240://CLOSE_DEVELOPER_TOOLS
                    browser.CloseDevTools();
                    handled = true;
                    break;
                case 227: //MENU_ID_LAXAR
                    this.UrlSaveAs(browser, parameters.PageUrl, parameters.SourceUrl, parameters.MediaType, true);
                    handled = true;
                    break;
                case 228: //MENU_OP_VEDIO                
                    url = parameters.PageUrl;
                    this.InvokeEx(delegate
                    {
                        webBrowserIe.Visible = false;
                        // The hidden IE control is tagged with the command id before it navigates
                        // to the page URL.
                        webBrowserIe.Tag = 228;
                        webBrowserIe.Navigate(url);
                    });
                    handled = true;
                    break;
                case 232://MENU_ID_DOWNLOADIMAGE
                    {
                        this.DownloadImageAs(browser, parameters.SourceUrl, parameters.LinkUrl, parameters.MediaType);
                        handled = true;
                        break;
                    }
                case 233://MENU_ID_DOWNLOADIMAGEALL
                    {
                        // Gathers all images on the page by injecting the getImageCmd.js script
                        // into the clicked frame.
                        string fileName = JsFullUrl("getImageCmd.js");
                        InjectionJs(frame, fileName);
                        handled = true;
                    }
                    break;
                case 230: //MENU_ID_SHOWIMAGE
                    // Opens the image alone in a new tab, passing the frame URL as the referer.
                    this.AddNewBrowserTab(parameters.SourceUrl, true, frame.Url);
                    handled = true;
                    break;
                case 229: //MENU_ID_LAXAS
                    this.UrlSaveAs(browser, parameters.LinkUrl, parameters.PageUrl, parameters.MediaType);
                    handled = true;
                    break;
                case 237://MENU_ID_LAXASFILE
                    this.UrlSaveAs(browser, parameters.LinkUrl, parameters.PageUrl, parameters.MediaType);
                    handled = true;
                    break;
                case 221://MENU_ID_PRINT_TO_PDF
                    this.UrlSaveAsPdf(browser, parameters.PageUrl);
                    handled = true;
                    break;
                case 225:// MENU_ID_COPY_LINK
                    Clipboard.SetText(parameters.LinkUrl == null ? "" : parameters.LinkUrl);
                    handled = true;
                    break;
                case 235://MENU_ID_COPY_VIDEO_URL
                    Clipboard.SetText(parameters.SourceUrl);
                    handled = true;
                    break;
                case 234://MENU_ID_COPY_PIC
                    {
                        this.CopyPicAsync(frame, parameters);
                        handled = true;
                        break;
                    }
                case 231://MENU_ID_SET_DESKTOP
                    {
                        this.SetDeskTopPaper(frame, parameters);
                        handled = true;
                        break;
                    }
                case 226: //MENU_ID_COPY
                    Clipboard.SetText(parameters.SelectionText == null ? "" : parameters.SelectionText);
                    break;
                case 224: //MENU_1_URLSEARCH
                    word = parameters.SelectionText;
                    this.InvokeEx(delegate
                    {
                        this.tbiSearch.TextBox.Text = word;
                        this.btiSearch_Click(null, null);
                    });
                    break;
                case 102: //MENU_ID_RELOAD
                    // When the tab shows the cannot-connect or file-not-found page, a plain reload
                    // would only reload that error page. It loads the failed URL instead when one
                    // was recorded, and otherwise the tab's original URL.
                    if (CurTab.CurURL != GlobalConfig.RemoteConfig.CannotConnectURL && CurTab.CurURL != Constants.FileNotFoundURL)
                        ((ChromiumWebBrowser)webBrowser).Reload(false);
                    else
                        webBrowser.Load(CurTab.ErrorURL.CheckIfValid() ? CurTab.ErrorURL : CurTab.OrigURL);
                    handled = true;
                    break;
                case 220: //MENU_ID_BOOKMARK
                    // The bookmark dialog is given the current URL, the selected tab's caption and
                    // AddBookMark as its save callback.
                    frmBookMark bookMarkForm = new frmBookMark(CurTab.CurURL, TabPages.SelectedTab.Text, AddBookMark);
                    bookMarkForm.Show();
                    handled = true;
                    break;
                case 132: //MENU_ID_VIEWSOURCE
                    ViewSource(parameters.PageUrl);
                    handled = true;
                    break;
                case 250: 
                    OnAutoCacheFillForm();
                    break;
                case 251: //MENU_ID_DownLoad
                    DownLoadCurrentDoc();
                    break;
                case 238: //MENU_ID_USERGESTURE
                    break;
                case 222://MENU_ID_PRINT                
                case 223://MENU_ID_VIEW_SOURCE
                case 236://MENU_ID_RETRIVE_PIC                
                case 241://MENU_ID_SETTING
                case 242://MENU_ID_DownLoadCenter
                case 243://MENU_ID_HISTORY
                case 244://MENU_ID_DownLoadHistory
                case 245://MENU_ID_Extensions
                case 246://MENU_ID_Plugins
                case 247://MENU_ID_FavAdd
                case 248://MENU_ID_FavManager
                case 249://MENU_ID_AddBlankWindow
                    break;
            }
            return handled;
        }
        /// <summary>
        /// 当前页面下载
        /// </summary>
        private void DownLoadCurrentDoc()
        {
            // The download item carries only the main frame's URL. The page cookies are read
            // asynchronously and are added when the item is saved in the callback.
            CefSharp.DownloadItem item = new CefSharp.DownloadItem();
            item.Url = CurBrowser.MainFrame.Url;
            string guid = "";
            CookieUtils.GetCookies(item.Url, new Action<string>(cookie =>
            {
                string json = SaveDownloadItems(item, out guid, null, null, false, cookie);
                // When the download window already exists, the item's JSON goes to it through
                // SendString with the code 1133. Otherwise a new process is started with the
                // item's guid on its command line.
                if (wApi.IsWindow(CommonSettings.BriteVoMsgHandle))
                {
                    wApi.SendString(CommonSettings.BriteVoMsgHandle, json, 1133);//发送命令
                    return;
                }
                else
                {
                    //避免单例下完成的任务窗口启动之后丢弃第一次启动的任务
                    Common.BriteVoProxy.BriteVoStart("-guid=" + guid);
                    return;
                }
            }));
            // The fly animation starts right away, without waiting for the cookie callback.
            DownloadFlyAnimation();
        }

        /// <summary>
        /// 自动缓存/填充表单数据
        /// </summary>
        private void OnAutoCacheFillForm()
        {
            // Each call flips the global setting, and the message box reports the new state on the
            // UI thread.
            bool isofc = !GlobalConfig.AutoCacheForm;
            GlobalConfig.AutoCacheForm = isofc;
            this.InvokeEx(()=>
            {
                MessageBox.Show("自动缓存/填充表单数据功能已经" + (isofc ? "开启\n" : "关闭\n") + "开启本功能可以帮助我们更好的填写表单数据", "自动缓存/填充表单", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            });
        }

        private void ViewSource(string url)
        {
            try
            {
                // A null url means the source of the current main frame. The view-source: prefix
                // then makes LoadUrl and AddNewBrowserTab open it in its own tab.
                if (url == null)
                    url = CurBrowser.MainFrame.Url;
                string newUrl = "view-source:" + url;
                this.InvokeEx(delegate
                {
                    AddNewBrowserTab(newUrl);
                });
            }
            catch (Exception ex)
            {
            }
        }


        private void ViewSource()
        {
            this.ViewSource(null);
        }

        private void OnSaveSourceFinished(string fileName)
        {
            this.InvokeEx(delegate
      {
          // The saved source file is turned into a URL and opened in a new tab.
          this.AddNewBrowserTab(URLUtils.PathToURL(fileName, null));
      });
        }

        private void SetDeskTopPaper(IFrame frame, IContextMenuParams state)
        {
            // data:image URLs are decoded locally and nothing is downloaded. A string that fails
            // to decode does nothing. Other images are downloaded with the frame's URL passed
            // along, and the result goes to the overload that takes an Image.
            if (state.SourceUrl.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase))//base64转图片
            {
                var img = Helper.ImgHelper.Base64StringToImage(state.SourceUrl);
                if (img != null)
                {
                    this.SetDeskTopPaper(img);
                }
                return;
            }
            HttpUtilAsync.DownloadImage(state.SourceUrl, img =>
            {
                this.SetDeskTopPaper(img);
            }, frame.Url);
        }

        private void SetDeskTopPaper(Image img)
        {
            try
            {
                if (img == null) return;
                string ext = Helper.ImgHelper.GetImgExtName(img);
                // Saved under the download folder with a random 32-character GUID name and the
                // extension taken from the image format, so earlier wallpapers are never
                // overwritten.
                string fileName = Common.GlobalConfig.GetDownloadFullPath(Guid.NewGuid().ToString("N") + "." + ext);
                img.Save(fileName);
                winApi.SetDesktopPaper(fileName);
            }
            catch (Exception ex)
            {
            }
        }

        private void CopyPicAsync(IFrame frame, IContextMenuParams state)
        {
            // Decoded data: images are placed on the clipboard directly. Downloaded images come
            // back in a callback, so the clipboard write is marshalled to the UI thread, which the
            // Windows clipboard requires.
            if (state.SourceUrl.StartsWith("data:image/", StringComparison.OrdinalIgnoreCase))//base64转图片
            {
                var img = Helper.ImgHelper.Base64StringToImage(state.SourceUrl);
                if (img != null)
                {
                    Clipboard.SetImage(img);
                }
                return;
            }
            HttpUtilAsync.DownloadImage(state.SourceUrl, img =>
            {
                this.InvokeEx(() => { Clipboard.SetImage(img); });
            }, frame.Url);
        }

        private void CopyPic_bak(IFrame frame, IContextMenuParams state)
        {
            // Copies the image with script inside the page. LxfindImg finds the first img whose
            // src equals the source URL, and LxCopyImg selects that element and runs the Copy
            // command. The call comes before the function definitions in the string, which works
            // because JavaScript function declarations are hoisted.
            string callFun = "LxCopyImg('" + state.SourceUrl + "');";
            string copyFun = "function LxCopyImg(a){a=LxfindImg(a);if(null!=a){window.getSelection().removeAllRanges();var b=window.getSelection(),c=document.createRange();c.selectNode(a);b.addRange(c);document.execCommand('Copy');b.removeAllRanges()}}function LxfindImg(a){var b=null,c=document.body.getElementsByTagName('img');for(i=0;i<c.length&&(b=c[i],b.src!=a);i++);return b};";
            var Js = callFun + copyFun;
            frame.ExecuteJavaScriptAsync(Js);
        }
    }
}
