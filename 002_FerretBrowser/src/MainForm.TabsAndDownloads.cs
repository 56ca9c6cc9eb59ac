/*
 * Connects CefSharp browser controls to the tabs of a DotNetBar tab strip and drives the browser's
 * toolbar, downloads, find-in-page, title-bar buttons and bookmark menu from them. Each tab item
 * carries a SharpTab in its Tag. mBrowserTab maps a browser control to its SharpTab, and mSharpTab
 * maps a tab item back to it. The lookup helpers turn any one of tab item, control, SharpTab or
 * IBrowser into another, and return null when a lookup fails. Browser events update the owning
 * tab's URL and title, but they touch the toolbar and form title only when they come from the
 * selected tab. Tab closing and form shutdown release each tab's controls through ClearBrowser
 * before the tab items go away.
 */
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.entity;
using FerretBrowser.Handlers;
using FerretBrowser.LxModals;
using FerretBrowser.Properties;
using Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FerretBrowser
{
    partial class MainForm : TabParentForm, IHostCallBack
    {
        /// <summary>
        /// Reading and writing this changes the strip's selected index directly, so assigning it
        /// switches the visible tab.
        /// </summary>
        private int CurIndex
        {
            get { return TabPages.SelectedTabIndex; }
            set { TabPages.SelectedTabIndex = value; }
        }
        /// <summary>
        /// Count - 2 leaves the final entry of Tabs out of the cycle. With 5 entries, wrapping
        /// backwards lands on index 3.
        /// </summary>
        private int LastIndex
        {
            get { return TabPages.Tabs.Count - 2; }
        }

        /// <summary>
        /// 下一个标签
        /// </summary>
        private void NextTab()
        {
            // Wraps to the first tab instead of stepping past the end.
            if (IsOnLastTab())
            {
                CurIndex = 0;
            }
            else
            {
                CurIndex++;
            }
        }
        /// <summary>
        /// 上一个标签
        /// </summary>
        private void PrevTab()
        {
            // Wraps from the first tab to LastIndex instead of going to -1.
            if (IsOnFirstTab())
            {
                CurIndex = LastIndex;
            }
            else
            {
                CurIndex--;
            }
        }

        public ChromiumWebBrowser CurWebBrowser
        {
            get
            {
                // The selected tab's Tag holds its SharpTab. This returns null when nothing is
                // selected or when the tab has no Tag.
                if (TabPages.SelectedTab != null && TabPages.SelectedTab.Tag != null)
                {
                    return ((SharpTab)TabPages.SelectedTab.Tag).webBrowser;
                }
                return null;
            }
        }
        public SharpTab CurTab
        {
            get
            {
                // Same lookup as CurWebBrowser, but it returns the whole SharpTab instead of only
                // its browser control.
                if (TabPages.SelectedTab != null && TabPages.SelectedTab.Tag != null)
                {
                    return (SharpTab)TabPages.SelectedTab.Tag;
                }
                return null;
            }
        }
        public SharpTab PreSharpTab
        {
            get
            {
                int nCurIndex = this.TabPages.SelectedTabIndex;
                // Returns null when the selected index is 0 or -1 (nothing selected). With index 3
                // selected, this reads Tabs[2].Tag.
                if (nCurIndex >= 1)
                {
                    BaseItem item = this.TabPages.Tabs[nCurIndex - 1];
                    if (item != null && item.Tag != null)
                    {
                        return (SharpTab)item.Tag;
                    }
                }
                return null;
            }
        }
        public IBrowser CurBrowser
        {
            get
            {
                // Null whenever CurTab is null, because GetBrowserByTab catches the failed member
                // access and returns null.
                return GetBrowserByTab(CurTab);
            }
        }
        public IBrowser GetBrowserByTab(SharpTab tab)
        {
            try
            {
                // Popup controls are tried first so that their own GetBrowserEx is used. Any other
                // control falls through to the ChromiumWebBrowser version.
                ChromiumWebBrowserPopup ctrl = tab.webBrowser as ChromiumWebBrowserPopup;
                if (ctrl != null)
                {
                    return ctrl.GetBrowserEx();
                }
                return tab.webBrowser.GetBrowserEx();
            }
            catch (Exception) { }
            // Reached after any exception, including a null tab, so callers get null instead of an
            // exception.
            return null;
        }
        private DevComponents.DotNetBar.SuperTabItem GetSuperTabItem(IWebBrowser webBrowser)
        {
            DevComponents.DotNetBar.SuperTabItem item = null;
            try
            {
                // The ContainsKey check returns null for a control that has no tab, such as one
                // that ClearBrowser has already dropped from mBrowserTab.
                if (mBrowserTab.ContainsKey(webBrowser))
                {
                    item = mBrowserTab[webBrowser].Tab;
                }
            }
            catch (Exception) { }
            return item;
        }
        private ChromiumWebBrowser GetWebBrowserBySuperTab(DevComponents.DotNetBar.SuperTabItem item)
        {
            ChromiumWebBrowser webBrowser = null;
            if (item == null)
            {
                return webBrowser;
            }
            try
            {
                // A missing entry or a failed cast ends in the catch, so the result stays null.
                SharpTab tab = (SharpTab)mSharpTab[item];
                if (tab != null)
                {
                    webBrowser = tab.webBrowser;
                }
            }
            catch (Exception) { }
            return webBrowser;
        }
        private IBrowser GetBrowserBySuperTab(SuperTabItem item)
        {
            IBrowser browser = null;
            // Two steps: tab item to control through mSharpTab, then control to IBrowser. A null
            // item or an unknown item gives null at the first step.
            var webBrowser = GetWebBrowserBySuperTab(item);
            try
            {
                var ctrl = webBrowser as ChromiumWebBrowserPopup;
                if (ctrl != null)
                {
                    browser = ctrl.GetBrowserEx();
                }
                else
                {
                    browser = webBrowser?.GetBrowserEx();
                }
            }
            catch (Exception) { }
            return browser;
        }
        public SharpTab GetTabByBrowser(IWebBrowser webBrowser, IBrowser browser = null)
        {
            SharpTab tab = null;
            Control ctrl = null;
            try
            {
                // When an IBrowser is passed, its container control replaces the webBrowser
                // argument if that control is an IWebBrowser. The tab found is then the one
                // hosting that browser.
                if (browser != null)
                {
                    ctrl = browser.container();
                    if (ctrl is IWebBrowser)
                    {
                        webBrowser = (IWebBrowser)ctrl;
                    }
                }
                if (webBrowser != null)
                {
                    // A key that is not in mBrowserTab ends in the catch, so the method returns
                    // null.
                    tab = mBrowserTab[webBrowser];
                }
            }
            catch (Exception) { }
            return tab;
        }

        private void Browser_URLChanged(object sender, AddressChangedEventArgs e)
        {
            this.InvokeEx(() =>
            {
                // Addresses containing the data API URL are ignored entirely, so their loads never
                // change a tab's URL, favicon or the address box. DevTools windows are skipped the
                // same way.
                if (e.Address.Contains(GlobalConfig.RemoteConfig.DataApiUrl))
                {
                    return;
                }
                if (e.Browser.IsDevToolsWindow())
                {
                    return;
                }

                ChromiumWebBrowser webBrowser = (ChromiumWebBrowser)sender;
                // e.Browser is passed so that the lookup resolves to the tab that actually hosts
                // the browser raising the event.
                SharpTab tab = GetTabByBrowser((ChromiumWebBrowser)sender, e.Browser);
                if (tab != null)
                {
                    tab.CurURL = e.Address;
                }
                // The "http" prefix also matches https. Internal schemes and file addresses get no
                // favicon fetch.
                if (e.Address.StartsWith("http"))
                {
                    this.SetFavIcon(e.Address, webBrowser);
                }

                var browser = CurBrowser;
                // Background tabs only record their URL. The address box and the navigation
                // buttons follow the selected tab alone.
                if (e.Browser == browser)
                {
                    // While the user is typing in the address box, it is not overwritten.
                    if (!mAddrBox.TextBox.IsFocussed())
                        this.SetFormURL(e.Address);
                    EnableBackButton(browser.CanGoBack);
                    EnableForwardButton(browser.CanGoForward);
                    // A new address means a navigation is under way, so Refresh is disabled and
                    // Stop enabled. Browser_LoadingStateChanged swaps them back once loading ends.
                    btiRefresh.Enabled = false;
                    btiStop.Enabled = !btiRefresh.Enabled;
                    CurTab.DateCreated = DateTime.Now;
                }
            });
        }
        private void Browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            try
            {
                var owner = ((ChromiumWebBrowser)sender);
                if (e.Frame != null)
                {
                    // Failures in subframes are ignored. Only main-frame failures, or events with
                    // no frame, reach the error page.
                    if (!e.Frame.IsMain)
                    {
                        return;
                    }
                }
                CefErrorCode error = e.ErrorCode;
                // The custom error page is used only for URLs that UrlRequst.isContainUrlRequst
                // accepts, and only for the six listed codes. Any other failure is left to the
                // browser's own handling.
                if (UrlRequst.isContainUrlRequst(e.FailedUrl))
                {
                    if (error == CefErrorCode.NameNotResolved || error == CefErrorCode.AccessDenied || error == CefErrorCode.FileNotFound ||
                        error == CefErrorCode.InvalidUrl || error == CefErrorCode.ConnectionTimedOut || error == CefErrorCode.NameResolutionFailed)
                    {
                        // NameNotResolved and ConnectionTimedOut get fixed Chinese messages, and
                        // any other code keeps e.ErrorText. For ConnectionTimedOut, errStr0 is
                        // first the error text, then errStr replaces it with the timeout message.
                        var errStr0 = error == CefErrorCode.NameNotResolved ? "域名无法解析" : e.ErrorText;
                        var errStr = error == CefErrorCode.ConnectionTimedOut ? "连接超时" : errStr0;
                        // The enum interpolates as its name, for example
                        // ErrorCode=ConnectionTimedOut. The message and the failed URL are
                        // URL-encoded. The page is loaded into the same control, replacing the
                        // failed page.
                        string html = GlobalConfig.RemoteConfig.CannotConnectURL + $"?ErrorCode={e.ErrorCode}&Error={URLUtils.EncodeURL(errStr)}&path=" + URLUtils.EncodeURL(e.FailedUrl);
                        owner.Load(html);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// CefSharp事件回调
        /// </summary>
        private void Browser_TitleChanged(object sender, TitleChangedEventArgs e)
        {
            this.InvokeEx(() =>
            {
                CefSharp.WinForms.ChromiumWebBrowser _Sender;
                IBrowser _Browser;
                try
                {
                    _Sender = (CefSharp.WinForms.ChromiumWebBrowser)sender;
                    var ctl = _Sender as ChromiumWebBrowserPopup;
                    // Resolves the IBrowser the same way GetBrowserByTab does, popups first.
                    _Browser = ctl != null ? ctl.GetBrowserEx() : _Sender.GetBrowserEx();
                    SetTabTitle(_Sender, _Browser, e.Title);

                    // Falls back to an empty string when the browser or its main frame is null.
                    string url = _Browser?.MainFrame?.Url ?? "";
                    if (url.CheckIfValid(false) && !url.isHomePage() && !lastUrl.Contains(url) && !url.StartsWith("ferretbrowser://"))
                    {
                        HistoryOrm.AddHistory(e.Title, url);
                        lastUrl.Add(url);
                        // lastUrl keeps at most 10 URLs, and the oldest is dropped first. A page
                        // revisited after ten other recorded pages is logged again.
                        if (lastUrl.Count > 10)
                            lastUrl.RemoveAt(0);
                    }
                }
                catch (Exception) { }
            });
        }
        private void SetTabTitle(ChromiumWebBrowser webBrowser, IBrowser browser, string text)
        {
            text = text.Trim();
            // A blank or whitespace-only title becomes the default new-tab text.
            if (IsBlank(text))
                text = "新标签页";
            // The control's Tag gets the title before the SharpTab lookup, so it is set even when
            // no tab is found.
            webBrowser.Tag = text;
            SharpTab tab = GetTabByBrowser(webBrowser, browser);
            if (tab == null)
            {
                return;
            }
            tab.Title = text;

            var item = this.GetSuperTabItem(webBrowser);
            // The home tab keeps its fixed caption, and only its tooltip is set to a fixed
            // message. Every other tab shows the page title as both text and tooltip.
            if (item != null && item != homeTab)
            {
                try
                {
                    item.Text = text;
                    item.Tooltip = text;
                }
                catch (Exception) { }
            }
            else if (item == homeTab)
            {
                item.Tooltip = "星帆创建于2018-05-24，以安全、纯净、快速为使命\r\n点击地址栏，可以快速浏览今天全部热点！";
            }
            // The window title follows only the selected tab's browser.
            if (browser == CurBrowser)
            {
                SetFormTitle(text);
            }
        }
        private void Browser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // Navigation buttons change only for the selected tab. Refresh and Stop are reset when
            // loading stops, not when it starts.
            if (e.Browser == CurBrowser)
            {
                EnableBackButton(e.CanGoBack);
                EnableForwardButton(e.CanGoForward);

                // If the Browser is not Loading update the Refresh/Stop button
                if (!e.IsLoading)
                {
                    this.InvokeEx(() =>
                    {
                        btiRefresh.Enabled = true;
                        btiStop.Enabled = false;
                    });
                }
            }
        }
        private void Browser_StatusMessage(object sender, StatusMessageEventArgs e)
        {
            return;
        }
        /// <summary>
        /// Wait for the underlying `Frame` to finish loading.   等待TabPage实例化完成
        /// </summary>
        /// <param name="browser"></param>
        public void WaitForBrowserToInitialize(ChromiumWebBrowser browser)
        {
            // Blocks the calling thread, checking every 100 ms, and returns only once
            // IsBrowserInitialized turns true. There is no timeout.
            while (!browser.IsBrowserInitialized)
            {
                Thread.Sleep(100);
            }
        }
        private void EnableBackButton(bool canGoBack)
        {
            // CefSharp raises navigation events off the UI thread, so the button change goes
            // through InvokeEx.
            this.InvokeEx(() => { btiBack.Enabled = canGoBack; });
        }
        private void EnableForwardButton(bool canGoForward)
        {
            this.InvokeEx(() => { btiForward.Enabled = canGoForward; });
        }
        #region New Tab Button

        /// <summary>
        /// 用newTab标签骗过CEFSHARP，实际是快捷方式桌面
        /// </summary>
        private void timerReduceFlickerCallback()
        {
            try
            {
                // Invoke runs the selection synchronously on the form's thread. Any exception,
                // such as one from a disposed form, is swallowed.
                this.Invoke((Action)(() =>
                {
                    TabPages.SelectedTab = newStrip;
                }));
            }
            catch (Exception) { }
        }
        #endregion

        #region CMS Close Tab

        private void menuCloseTab_Click(object sender, EventArgs e)
        {
            CloseActiveTab();
        }

        /// <summary>
        /// 关闭其他标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuCloseOtherTabs_Click(object sender, EventArgs e)
        {
            // Items are collected first and removed in a second loop, because removing from
            // TabPages.Tabs while enumerating it would break the foreach. The selected tab and the
            // home tab are kept.
            List<BaseItem> tabs = new List<BaseItem>();
            foreach (var item in TabPages.Tabs)
            {
                SuperTabItem tab = item as SuperTabItem;
                if (tab != null && tab != TabPages.SelectedTab && tab != homeTab)
                {
                    var webBrowser = GetWebBrowserBySuperTab(tab);
                    // Both the control and the IBrowser are fetched before ClearBrowser disposes
                    // the control and removes its mapping.
                    var browser = GetBrowserBySuperTab(tab);
                    ClearBrowser(webBrowser, browser);
                    tabs.Add(item);
                }
            }

            foreach (var tab in tabs)
            {
                // Each tab item is disposed right after its removal from the strip. Its browser
                // has already been released by ClearBrowser.
                TabPages.Tabs.Remove(tab);
                tab.Dispose();
            }
        }

        /// <summary>
        /// 清理webBrowser引用，防止假死
        /// </summary>
        /// <param name="webBrowser"></param>
        /// <param name="browser"></param>
        private void ClearBrowser(ChromiumWebBrowser webBrowser, IBrowser browser)
        {
            // Does nothing for a control that is already disposed. Otherwise it disposes the
            // search control, closes DevTools, detaches and disposes the split container and the
            // browser, then drops the mBrowserTab entry.
            if (!webBrowser.IsDisposed)
            {
                //搜索窗口是挂在CurWebBrowser上，而不是splitContainer下，直接处理
                webBrowser.FindSearchControl()?.Dispose();

                // This lookup reads mBrowserTab, so it has to come before the Remove at the end of
                // the method.
                var tab = GetTabByBrowser(webBrowser, browser);
                tab?.SplitContainer?.CloseDevTools();
                if (tab?.SplitContainer != null && !tab.SplitContainer.IsDisposed)
                {
                    try
                    {
                        // Both controls are detached from their parents before being disposed, so
                        // no parent keeps a child reference to a disposed control.
                        tab.SplitContainer.Parent.Controls.Remove(tab.SplitContainer);
                        webBrowser?.Parent.Controls.Remove(webBrowser);
                        tab.SplitContainer.Dispose();
                        webBrowser.Dispose();
                    }
                    catch (Exception) { }
                }
                // Runs even when the tab had no split container, so the map never keeps a disposed
                // control from this path.
                mBrowserTab.Remove(webBrowser);
            }
        }
        #endregion

        #region Download

        /// <summary>
        /// 全局静态
        /// </summary>
        public List<int> CancelRequests
        {
            get
            {
                // Returns the list instance that InitDownloads created, so every caller shares and
                // changes the same list.
                return downloadCancelRequests;
            }
        }

        private void bBack_Click(object sender, EventArgs e)
        {
            CurBrowser.GoBack();
        }
        private void bForward_Click(object sender, EventArgs e)
        {
            CurBrowser.GoForward();
        }

        private void txtUrl_TextChanged(object sender, EventArgs e)
        {

        }

        private void btiHome_Click(object sender, EventArgs e)
        {
            // Loads the home page in the home tab's own browser and switches to that tab, instead
            // of navigating the current tab.
            var webBrowser = GetWebBrowserBySuperTab(homeTab);
            webBrowser?.Load(GlobalConfig.RemoteConfig.HomePage);
            TabPages.SelectedTab = homeTab;
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            RefreshActiveTab();
        }

        private void bStop_Click(object sender, EventArgs e)
        {
            StopActiveTab();
        }
        private void txtUrl_Click(object sender, EventArgs e)
        {
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set before any teardown begins.
            isFormClosing = true;
            try
            {
                // Releases every tab's browser control before CEF is shut down.
                foreach (var item in TabPages.Tabs)
                {
                    SuperTabItem tab = item as SuperTabItem;
                    if (tab != null)
                    {
                        var webBrowser = GetWebBrowserBySuperTab(tab);
                        var browser = GetBrowserBySuperTab(tab);
                        ClearBrowser(webBrowser, browser);
                    }
                }
            }
            catch (Exception) { }
            // The message form is closed, disposed and nulled, so later code sees it as gone.
            frmMsg?.Close();
            frmMsg?.Dispose();
            frmMsg = null;
            // bShutdown is captured by the lambda, so the callback sees the value assigned after
            // Cef.Shutdown returns. Only if the callback runs before that assignment does it
            // launch ZipTools.exe and call Application.Exit.
            bool bShutdown = false;
            utils.RunOnceAfter(50, () =>
            {
                if (!bShutdown)
                {
                    Helper.FileHelper.OpenOrExecute("ZipTools.exe");
                    Application.Exit();
                }
            });
            Cef.Shutdown();
            utils.DisposeAllTimer();
            bShutdown = true;
        }
        #endregion

        #region Downloads
        /// <summary>
        /// Contains list of all currently active downloads. Used to show download progress
        /// in real time.
        /// </summary>
        private void InitDownloads()
        {
            // These three collections must exist before Downloads, UpdateDownloadItem,
            // DownloadsInProgress or CancelRequests are used, because none of them checks for
            // null.
            downloads = new Dictionary<int, DownloadItem>();
            downloadNames = new Dictionary<int, string>();
            downloadCancelRequests = new List<int>();
        }
        public Dictionary<int, DownloadItem> Downloads
        {
            get
            {
                return downloads;
            }
        }
        public void UpdateDownloadItem(DownloadItem item)
        {
            // Updates are serialized on the downloads dictionary itself.
            lock (downloads)
            {
                // Keeps the last non-empty suggested name for each id. If id 7 first arrives with
                // "a.zip" and a later update has an empty name, that update gets "a.zip" back.
                if (item.SuggestedFileName != "")
                    downloadNames[item.Id] = item.SuggestedFileName;
                // Neither SuggestedFileName nor FullPath are set for DownloadItems created for SaveAs downloads
                if (item.SuggestedFileName == "" && downloadNames.ContainsKey(item.Id))
                    item.SuggestedFileName = downloadNames[item.Id];
                // The newest item object replaces the stored one for its id.
                downloads[item.Id] = item;
            }
        }

        public string CalcDownloadPath(DownloadItem item)
        {
            // The URL's file name is used only when SuggestedFileName is null. The default target
            // is that name inside the last save folder.
            string suggestedFileName = item.SuggestedFileName != null ? item.SuggestedFileName : UrlUtil.GetFileName(item.Url);
            string filePath = Helper.FileHelper.GetFullPath(entity.DownloadSetting.LastSavePath, suggestedFileName);
            // URLs registered in mSaveAsUrl get a Save As dialog instead of the default path.
            if (mSaveAsUrl.Contains(item.Url))
            {
                downloadInfo info = (downloadInfo)mSaveAsUrl[item.Url];
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = MiscUtils.GetFileFilter(suggestedFileName, info.cmMediaType, info.isWebPage, null);
                sfd.FileName = item.SuggestedFileName != null ? item.SuggestedFileName : UrlUtil.GetFileName(item.Url);
                // saveAsInitDir is seeded from the last save path only while it is still null.
                saveAsInitDir = saveAsInitDir == null ? entity.DownloadSetting.LastSavePath : saveAsInitDir;
                sfd.InitialDirectory = saveAsInitDir;
                // ShowDialog is modal. Cancelling returns null instead of a path.
                filePath = (sfd.ShowDialog() == DialogResult.OK ? sfd.FileName : null);
                // The entry is removed after one use, so a later download of the same URL goes to
                // the default path without a dialog.
                mSaveAsUrl.Remove(item.Url);
            }
            return filePath;
        }

        public bool DownloadsInProgress()
        {
            bool inProgress = false;
            // Returns true at the first download still in progress. An empty dictionary gives
            // false.
            foreach (var download in downloads.Values)
            {
                if (download.IsInProgress)
                {
                    return true;
                }
            }
            return inProgress;
        }
        #endregion

        #region 标签状态
        private void btnDownloads_Click(object sender, EventArgs e)
        {
            OpenDownloadManager();
        }

        private void OpenDownloadManager()
        {
            // If the handle is a live window, it is sent the "ShowNormal" string with code 1035.
            // Otherwise the download icon is reset and BriteVoProxy is started.
            if (Helper.CommonSettings.BriteVoMsgHandle.IsWindow())
            {
                Helper.CommonSettings.BriteVoMsgHandle.SendString("ShowNormal", 1035);
            }
            else
            {
                btiDownload.Image = Resources.download;
                BriteVoProxy.BriteVoStart(string.Empty, false);
            }
        }
        #endregion

        #region Excel
        private void btnExcel_Click(object sender, EventArgs e)
        {
            var browser = this.CurBrowser;
            new MyStringVisitor(browser?.MainFrame.Url, "utf-8");
            Task.Factory.StartNew(async () =>
            {
                string htmltext = await browser.MainFrame.GetSourceAsync();
                string charset = GetCharset(htmltext);
                /*从table开头， 到table结尾。可能不止一个table， 后面的全是*/
                string strTablAll = htmltext.GetCenter("<table", "</table>");

                if (charset == null || charset.ToLower() != "utf-8")
                    strTablAll = Encoding.UTF8.GetString(Encoding.GetEncoding("gb2312").GetBytes(strTablAll));
            });
        }

        private string GetCharset(string html)
        {
            return html.GetCenter("<table", "</table>");
        }

        /// <summary>
        /// 打开下载管理窗口
        /// </summary>
        public void OpenDownloadsTab()
        {
            var webBrowser = GetWebBrowserBySuperTab(downloadTab);
            // The existing download tab is reused only while its browser still shows the downloads
            // URL. Otherwise a new tab is opened at that URL and recorded as downloadTab.
            if (downloadTab != null && webBrowser != null && webBrowser.Address == Constants.DownloadsURL)
            {
                this.InvokeEx(() =>
                {
                    // Layout is suspended so that switching tabs and adding the overlay cause a
                    // single layout pass.
                    this.TabPages.SuspendLayout();
                    TabPages.SelectedTab = downloadTab;
                    AddDownLoadControlIfNotExist(downloadTab.AttachedControl);
                    this.TabPages.ResumeLayout(true);
                });
            }
            else
            {
                this.InvokeEx(() =>
                {
                    ChromiumWebBrowser cefSharp = this.AddNewBrowserTab(Constants.DownloadsURL);
                    downloadTab = GetSuperTabItem(cefSharp);
                    // Both branches make sure the download control overlays the tab's page.
                    AddDownLoadControlIfNotExist(downloadTab.AttachedControl);
                });
            }
        }

        public void CloseDownloadsTab()
        {
            this.InvokeEx(() =>
            {
                try
                {
                    // Only removes the item from the strip. The browser is not passed to
                    // ClearBrowser here.
                    if (downloadTab != null && !downloadTab.IsDisposed)
                    {
                        TabPages.Tabs.Remove(downloadTab);
                    }
                }
                catch (Exception) { }
            });
        }

        private void AddDownLoadControlIfNotExist(Control panel)
        {
            // 同皮肤控件: 只有 SplitContainerEx 才加, 放在 Panel1 里盖住网页
            if (panel is SplitContainerEx split && FindDownLoadControl(panel) == null)
            {
                // mDownLoadControl always refers to the most recently created overlay. The fixed
                // Name is what FindDownLoadControl searches for.
                mDownLoadControl = new DownLoadControlEx { Name = Constants.DownLoadControlName, Dock = DockStyle.Fill };
                split.Panel1.Controls.Add(mDownLoadControl);
                // BringToFront places the overlay above the web page in Panel1's z-order.
                mDownLoadControl.BringToFront();
            }
        }

        private DownLoadControlEx FindDownLoadControl(Control panel)
        {
            // 控件在 Panel1 里, 不是 panel 的直接子控件
            return (DownLoadControlEx)panel?.Controls.Find(Constants.DownLoadControlName, true).FirstOrDefault();
        }
        #endregion

        #region 页面Find
        private void OpenSearch()
        {
            var ctrl = CurWebBrowser.FindSearchControl();
            // Nothing happens while a search control is already visible. Each open or reopen gets
            // a fresh id from nMaxId.
            if (ctrl == null || !ctrl.Visible)
            {
                nMaxId++;
                if (ctrl == null)
                {
                    // The new control is not stored in a field here. Later calls look it up again
                    // with FindSearchControl.
                    PageSearchControl seachCtl = new PageSearchControl(CurWebBrowser, CurBrowser, nMaxId);
                }
                else
                {
                    ctrl.OpenSearch(nMaxId);
                }
            }
        }
        /// <summary>
        /// 有BUG直接放弃，ctrl自定义的好哦
        /// </summary>
        private void OpenSearch_bak()
        {
            PageSearchBar.Left = 0;
            PageSearchBar.Top = 0;
            if (!searchOpen)
            {
                searchOpen = true;

                this.InvokeEx(() =>
                {
                    PageSearchBar.Visible = true;
                    textSearch.Text = lastSearch;
                    textSearch.Focus();
                    textSearch.SelectAll();
                    PageSearchBar.BringToFront();
                });
            }
            else
            {
                this.InvokeEx(() =>
                {
                    textSearch.Focus();
                    textSearch.SelectAll();
                    PageSearchBar.BringToFront();
                });
            }
        }

        private void CloseSearch()
        {
            // Safe to call with no selected tab or with no search control open.
            var webBrowser = CurWebBrowser;
            if (webBrowser == null)
            {
                return;
            }
            var ctrl = webBrowser.FindSearchControl();
            ctrl?.CloseSearch();
        }
        private void BtnClearSearch_Click(object sender, EventArgs e)
        {
            CloseSearch();
        }
        private void BtnPrevSearch_Click(object sender, EventArgs e)
        {
            FindTextOnPage(false);
        }
        private void BtnNextSearch_Click(object sender, EventArgs e)
        {
            FindTextOnPage(true);
        }

        /// <summary>
        /// http://magpcss.org/ceforum/apidocs3/projects/(default)/CefBrowser.html#Find(System.Int32)
        /// http://magpcss.org/ceforum/apidocs/projects/(default)/CefBrowser.html
        /// </summary>
        /// <param name="next"></param>
        private void FindTextOnPage(bool next = true)
        {
            // A changed search text starts a new search. Repeating the same text continues from
            // the current match, because findNext is passed as !isNewSearch. For example, typing
            // "ab" after "a" starts over, and pressing Enter again with "ab" moves to the next
            // match.
            bool isNewSearch = lastSearch == textSearch.Text ? false : true;
            lastSearch = textSearch.Text;
            if (lastSearch.CheckIfValid(false))
            {
                // Identifier 0, forward taken from next, and case-insensitive matching.
                CurBrowser.Find(0, lastSearch, next, false, isNewSearch == false);
            }
            else
            {
                // Text that fails CheckIfValid stops finding and clears the highlighted selection.
                CurBrowser.StopFinding(true);
            }
            // Focus goes back to the search box so that button clicks don't take it away.
            textSearch.Focus();
        }
        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            FindTextOnPage();
        }
        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Plain Enter searches forward. Enter with either of the first two modifier flags set
            // searches backward.
            if (e.IsHotkey(Keys.Enter, false, false, false))
            {
                FindTextOnPage();
            }
            if (e.IsHotkey(Keys.Enter, true, false, false) ||
                e.IsHotkey(Keys.Enter, false, true, false))
            {
                FindTextOnPage(false);
            }
        }
        #endregion

        private void PrintSize(Control control)
        {
            foreach (Control c in control.Controls)
            {
                PrintSize(c);
            }
        }

        #region 标题栏
        /// <summary>
        /// Resize事件处理器
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // pad1 is used unless the form is maximized, where fullscreen mode gets pad0 and
            // normal mode gets mPad. Padding is assigned only when it actually changes.
            Padding padding = pad1;
            //最大化窗体修正填充边
            if (WindowState == FormWindowState.Maximized)
            {
                padding = mIsFullscreenMode ? pad0 : mPad;
            }
            //修正填充边
            if (Padding != padding)
            {
                Padding = padding;
            }
            //窗体首次恢复正常大小
            if (WindowState == FormWindowState.Normal && isFirstWindowState)
            {
                // Cleared the first time a resize finds the form in the Normal state.
                isFirstWindowState = false;
            }
            InitZoomTips();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnNormal_Click(object sender, EventArgs e)
        {
            //隐藏窗体
            this.Opacity = 0;

            // Opacity 0 hides the form while the containers swap and the state changes, then it is
            // restored. mNormalContainer is hidden and mMaxContainer toggles.
            mNormalContainer.Visible = false;
            mMaxContainer.Visible = !mMaxContainer.Visible;

            //窗体重绘
            if (WindowState != FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Normal;
            }
            //显示窗体
            this.Opacity = 1;
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            //隐藏窗体
            this.Opacity = 0;
            // Resize handling is paused around the state change. Afterwards the max container is
            // hidden and the normal container is shown.
            PauseResizeEvent();

            mMaxContainer.Visible = false;
            mNormalContainer.Visible = !mMaxContainer.Visible;

            //窗体重绘
            if (this.WindowState != FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Maximized;
            }

            ContinueResizeEvent();
            //显示窗体
            this.Opacity = 1;
        }

        private void btnMin_Click(object sender, EventArgs e)
        {
            // Uses the same PauseResizeEvent/ContinueResizeEvent bracket as btnMax_Click.
            PauseResizeEvent();
            this.WindowState = FormWindowState.Minimized;
            ContinueResizeEvent();
        }
        #endregion

        private void btnSkin_Click(object sender, EventArgs e)
        {
            OpenSkinTab();
        }
        #region 书签菜单操作

        /// <summary>
        /// 右键菜单-打开
        /// </summary>
        private void btiMN_OpenNewTab_Click(object sender, EventArgs e)
        {
            // mCurMenuItem is set by the right-click handler. Its Tag holds the bookmark id, which
            // must be a boxed long for the unboxing cast to succeed.
            var item = (ButtonItem)mCurMenuItem;
            if (item != null)
            {
                long id = (long)item.Tag;
                BookmarkEntity n = (BookmarkEntity)bm.Get(id);
                AddNewBrowserTab(n.NetAddr);
            }
        }
        /// <summary>
        /// 右键菜单-删除
        /// </summary>
        private void btiMN_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                var item = (ButtonItem)mCurMenuItem;
                if (item != null)
                {
                    long id = (long)item.Tag;
                    // If bm.Delete throws, the exception is swallowed and the button stays in
                    // barBookmark.
                    bm.Delete(id);
                    barBookmark.Items.Remove(item);
                }
            }
            catch (Exception) { }
        }
        private void btiBookmarkMenu_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only right-clicks open the menu. The clicked item is saved for the menu actions
                // that follow, and the menu pops up at the cursor.
                mCurMenuItem = sender;
                menuBookMarkPopUp.Tag = sender;
                menuBookMarkPopUp.Popup(Control.MousePosition);
            }
        }

        private void btiMN_OpenNewWin_Click(object sender, EventArgs e)
        {
            AddNewBrowserTab();
        }

        private void btiMN_CopyUrl_Click(object sender, EventArgs e)
        {
            var item = (ButtonItem)mCurMenuItem;
            if (item != null)
            {
                // The URL is looked up through BookmarkOrm rather than bm. An unknown id copies an
                // empty string.
                LxModals.Bookmark curbm = BookmarkOrm.GetEntity((long)item.Tag);
                Clipboard.SetDataObject(curbm?.NetAddr ?? "");
                BalloonUtil.PopupBalloon(this, null, item, this.Icon, "复制链接", curbm?.NetAddr + "\r\n已经复制到粘贴板", 3);
            }
        }
        private void OpenBookmark(ButtonItem bti = null)
        {
            BalloonUtil.PopupBalloon(this, null, bti, this.Icon, "OpenBookmark", "正在实现", 3);
        }

        private void btiMN_Edit_Click(object sender, EventArgs e)
        {
            this.OpenBookmark((ButtonItem)sender);
        }

        private void btiMN_NewFolder_Click(object sender, EventArgs e)
        {
            btiMN_Edit_Click(sender, e);
        }

        private void btiMN_BookMarkIsShow_Click(object sender, EventArgs e)
        {
            BalloonUtil.PopupBalloon(this, null, (ButtonItem)sender, this.Icon, "btiMN_BookMarkIsShow_Click", "正在实现", 3);
        }

        private void btiMN_ZhengLi_Click(object sender, EventArgs e)
        {
            OpenBookmark((ButtonItem)sender);
        }

        private void btiMN_LoginIsShow_Click(object sender, EventArgs e)
        {
            btnLogin_Click(sender, e);
        }

        private void folder_Delete_Click(object sender, EventArgs e)
        {
            btiMN_Delete_Click(sender, e);
        }
        #endregion


        private void btiPlus_Click(object sender, EventArgs e)
        {
            AddNewBrowserTab(); 
        }
        private void OnTabItemClose(object sender, SuperTabStripTabItemCloseEventArgs e)
        {
            BaseItem item = e.Tab;
            SuperTabItem tab = item as SuperTabItem;
            if (tab != null)
            {
                // The tab to the left is selected before the removal, so closing index 3 selects
                // index 2. Closing the first tab leaves the selection to the strip.
                int left = TabPages.Tabs.IndexOf(tab) - 1;
                if (left >= 0)
                    TabPages.SelectedTabIndex = left;
                this.InvokeEx(() =>
                {
                    // The removal itself runs through InvokeEx.
                    TabPages.Tabs.Remove(tab);
                });
            }
        }
    }
}
