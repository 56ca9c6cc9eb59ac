/*
 * Handles page-level events and user actions for the main window's browser tabs. Load start, end
 * and error callbacks set zoom and tab icons, inject remote scripts into the main frame, and send
 * unknown URL schemes to the program registered for them in the registry. Download and save-as
 * requests are recorded in mDownloadItems (keyed by download id) and mSaveAsUrl (keyed by URL),
 * then either handed to an external downloader or saved locally. Developer tools, per-tab Win32
 * mouse hooks, the address bar, the bookmark icon and tab widths are kept in step with the current
 * tab, and UI work is marshalled through InvokeEx.
 */
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.entity;
using FerretBrowser.Handlers;
using FerretBrowser.MyHelper;
using Ferret.HttpLib;
using FerretBrowser.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Helper;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace FerretBrowser
{
    internal partial class MainForm : TabParentForm, IHostCallBack
    {
        private void SetMouseHook(IWebBrowser webBrowser, IBrowser browser)
        {
            try
            {
                var tab = GetTabByBrowser(webBrowser, browser);
                if (tab != null)
                {
                    // A hook is installed only once per tab; UnMouseHook resets MouseHook to
                    // IntPtr.Zero so a later call can install it again.
                    if (tab.MouseHook == IntPtr.Zero)
                    {
                        var windowHandle = browser.GetHost().GetWindowHandle();
                        // The hook is thread-specific, so it needs the id of the thread that
                        // created the browser's native window, not the process id also returned
                        // here.
                        var tid = wApi.GetWindowThreadProcessId(windowHandle, out int pid);//获取创建窗口线程的线程ID

                        // The delegate is kept on the tab so it stays referenced while native code
                        // holds a pointer to it; a delegate only held by the native hook could be
                        // garbage collected.
                        tab.HookProc = new Helper.wApi.HookProc(BrowserMouseHookProc);
                        tab.MouseHook = wApi.SetWindowsHookEx(wApi.WH_MOUSE, tab.HookProc, IntPtr.Zero, tid);
                        tab.LastUseMouseHook = DateTime.Now;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        void UnMouseHook(IWebBrowser webBrowser, IBrowser browser)
        {
            try
            {
                if (browser != null)
                {
                    var tab = GetTabByBrowser(webBrowser, browser);
                    if (tab != null)
                    {
                        //卸载钩子
                        if (tab.MouseHook != IntPtr.Zero)
                        {
                            // The handle is cleared after unhooking so SetMouseHook sees that no
                            // hook exists and UnMouseHook never unhooks the same handle twice.
                            wApi.UnhookWindowsHookEx(tab.MouseHook);
                            tab.MouseHook = IntPtr.Zero;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void SetDevToolInfo(IBrowser browser)
        {
            try
            {
                IntPtr hWnd = browser.GetHost().GetWindowHandle();

                // Finds the WinForms control that contains the developer-tools window handle. A
                // control of another type makes the cast throw, and the empty catch swallows it.
                ControlPanel cp = (ControlPanel)Control.FromChildHandle(hWnd);
                if (cp != null)
                {
                    cp.SetBrowser(browser);
                }

                SharpTab tab = CurTab;
                if (tab != null)
                {
                    // The handle is stored on the current tab, not on the tab looked up from the
                    // browser.
                    tab.Lmr.devToolsHandle = hWnd;
                }

                // Runs after the handle is stored so HasDevTools is current when the close
                // button's visibility is recomputed.
                this.InvokeEx(SetCloseDevToolBtnVisibility);
            }
            catch (Exception)
            {
            }
        }

        private void btnCloseDT_Click(object sender, EventArgs e)
        {
            try
            {
                // The button is hidden first, so it stays hidden even when the current tab has no
                // developer tools or closing them throws.
                btnCloseDT.Visible = false;

                var webBrowser = CurWebBrowser;
                SharpTab tab = CurTab;
                if (tab?.HasDevTools == true)
                {
                    tab.SplitContainer.CloseDevTools();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Shows the developer tools in the tab's split container at the given point.
        /// </summary>
        private void OpenDeveloperTools(IWebBrowser webBrowser, IBrowser browser, int x = 0, int y = 0)
        {
            // Tabs are looked up by browser, so a callback for a browser not tracked by any tab
            // does nothing.
            SharpTab tab = GetTabByBrowser(webBrowser, browser);
            if (tab == null) return;

            this.InvokeEx(() =>
            {
                // The tab's own browser control is used, and its parent's layout is suspended so
                // the split is laid out in a single pass.
                webBrowser = tab.webBrowser;
                var parent = ((ChromiumWebBrowser)webBrowser).Parent;
                parent.SuspendLayout();
                tab.SplitContainer.ShowDevTools(x, y);
                parent.ResumeLayout(true);
            });
        }

        private void OpenDeveloperTools()
        {
            if (CurWebBrowser != null)
            {
                // Screen mouse position is converted to the current browser's client coordinates,
                // so developer tools open at the point under the cursor.
                var point = Control.MousePosition;
                point = CurWebBrowser.PointToClient(point);
                OpenDeveloperTools(CurWebBrowser, CurBrowser, point.X, point.Y);
            }
        }

        private void ReLayoutBrowserPanel(IWebBrowser webBrowser, IBrowser browser)
        {
            SharpTab tab = GetTabByBrowser(webBrowser, browser);
            if (tab != null)
            {
                var browser0 = (Control)tab.Lmr.browser;
                var parent = browser0.Parent;

                // The browser, splitter and developer-tools panel are added back to the browser's
                // parent with the browser docked to fill.
                browser0.Dock = DockStyle.Fill;
                parent.Controls.AddRange(new Control[] { browser0, tab.Lmr.splitter, tab.Lmr.panelDevTool });
            }
        }


        private void SetCloseDevToolBtnVisibility()
        {
            this.InvokeEx(() =>
            {
                // With no current tab the button is hidden.
                var flag = CurTab != null ? CurTab.HasDevTools : false;
                btnCloseDT.Visible = flag;
                if (flag)
                {
                    // The button is pinned to the top right, 6 pixels from the top, and brought to
                    // the front so the browser content does not cover it.
                    btnCloseDT.MoveToRightTop();
                    btnCloseDT.Top = 6;
                    btnCloseDT.BringToFront();
                }
            });

        }

        private void LoadHandler_FrameLoadStart(IWebBrowser webBrowser, FrameLoadStartEventArgs frameLoadStartArgs)
        {
            this.InvokeEx(() =>
            {
                // When zoom for all pages is on (isAllPage not 0), the saved percentageValue,
                // default 1.0, is applied to every frame that starts loading, but only once the
                // browser is initialized.
                if (GlobalConfig.ReadKey("isAllPage", "0").ToLong() != 0)
                {
                    double zoomLevel = GlobalConfig.ReadKey("percentageValue", "1.0").ToDouble();
                    if (webBrowser.IsBrowserInitialized)
                        this.SetZoomPercent(webBrowser.GetBrowser(), zoomLevel);
                }

                var superTabItem = GetSuperTabItem(webBrowser);
                // The waiting animation is replaced with the page's 12x12 favicon from the
                // database, or the home page's favicon when none is stored for this URL.
                if (superTabItem?.Image == mWaitGif)
                {
                    var url = webBrowser.Address;
                    try
                    {
                        superTabItem.Image = FavIconHelper.GetFaviconByUrlFromDb(url, 12, 12)
                            ?? FavIconHelper.GetFaviconByUrlFromDb("browser-home.example", 12, 12);
                    }
                    catch (Exception) { }
                }
            });
        }

        private void LoadHandler_LoadError(IWebBrowser browserControl, LoadErrorEventArgs loadErrorArgs)
        {
            // Only an unknown URL scheme is handled; other load errors are ignored.
            if (loadErrorArgs.ErrorCode == CefErrorCode.UnknownUrlScheme)
            {
                try
                {
                    var url = loadErrorArgs.FailedUrl;
                    Uri uri = new Uri(url);
                    var shellAppPath = GetShellAppPath(uri.Scheme);
                    if (StringExtensions.NoEmpty(shellAppPath))
                    {
                        // Launching is delayed 250 ms through utils.RunOnceAfter, which hands the
                        // URL to OpenShellApp as an object.
                        utils.RunOnceAfter(250, OpenShellApp, url);
                    }
                }
                catch (Exception) { }
            }
        }

        // 按外部程序打开
        private void OpenShellApp(object url)
        {
            try
            {
                var urlRef = (string)url;
                Uri uri = new Uri(urlRef);
                var shellAppPath = GetShellAppPath(uri.Scheme);
                if (StringExtensions.NoEmpty(shellAppPath))
                {
                    // The registry command is reduced to an executable path. For example
                    // "C:\\App\\x.exe" "%1" loses %1, its quotes become spaces and are trimmed,
                    // and doubled backslashes collapse, giving C:\App\x.exe.
                    shellAppPath = shellAppPath.Replace("%1", "").Trim();
                    shellAppPath = shellAppPath.Replace('"', ' ').Trim();
                    shellAppPath = shellAppPath.Replace("\\\\", "\\").Trim();
                    if (!FileHelper.IsExistFile(shellAppPath))
                    {
                        // Only the aliim scheme gets an auto-closing 3-second message when its
                        // program is missing; other schemes fail silently.
                        if (uri.Scheme == "aliim")
                        {
                            Instance.InvokeEx(() =>
                            {
                                AutoClosingMessageBox.Show("无法打开阿里旺旺，本机似乎还没有安装该软件。", "启动外部应用提示",
                                    3000, MessageBoxButtons.OK, DialogResult.None, MessageBoxIcon.Asterisk);
                            });
                        }
                        return;
                    }

                    var processes = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(shellAppPath));
                    // No new launch happens while a process named after the scheme or after the
                    // executable is already running.
                    if (Process.GetProcessesByName(uri.Scheme).Any() || processes.Any())
                    {
                        return;
                    }
                    // Only the URL's path and query are passed, quoted as one argument; the scheme
                    // and host are dropped.
                    FileHelper.OpenOrExecute(shellAppPath, QuoteArgument(uri.PathAndQuery));
                }
            }
            catch (Exception)
            { }
        }

        // 按命令行规则把参数作为单个参数加引号
        private static string QuoteArgument(string arg)
        {
            // Builds one argument for the standard Windows command-line parser. Backslashes are
            // counted and written only when the next character is known; before a quote they are
            // doubled plus one to escape it.
            var sb = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in arg ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Example: a\"b gives "a\\\"b", where one backslash before the quote becomes
                // three, and the quote is escaped.
                sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(c);
            }
            // Backslashes at the end are doubled so the closing quote stays unescaped: c:\dir\
            // gives "c:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        private string GetShellAppPath(string protocolName)
        {
            string url = "";
            try
            {
                // Reads the default value of HKEY_CLASSES_ROOT\<scheme>\shell\open\command. The
                // result is "" if the scheme key is missing or reading throws, and null if the key
                // exists but has no command.
                var rk = Registry.ClassesRoot.OpenSubKey(protocolName);
                if (rk != null)
                {
                    url = (string)rk.OpenSubKey("shell")?.OpenSubKey("open")?.OpenSubKey("command")?.GetValue("");
                    rk.Close();
                }
            }
            catch (Exception) { }
            return url;
        }

        private void LoadHandler_FrameLoadEnd(IWebBrowser webBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            var iMainFrame = webBrowser.GetMainFrame();
            var iFrame = frameLoadEndArgs.Frame;
            // Only the main frame's load end is acted on; subframe loads are ignored by comparing
            // frame identifiers.
            if (iMainFrame.Identifier == iFrame.Identifier)
            {
                if (webBrowser.GetPropertyValue("CanExecuteJavascriptInMainFrame", true))
                {
                    try
                    {
                        AddJsByDomain(iMainFrame, iMainFrame.Url);
                    }
                    catch (Exception) { }
                }
            }
        }

        // 根据主域名加载 插件
        private void AddJsByDomain(IFrame mainFrame, string url)
        {
            // Only http and https pages, or any URL whose lower-case form starts with "http", get
            // scripts injected.
            if (!url.ToLower().StartsWith("http"))
            {
                return;
            }
            // 通用插件
            var httpjs = JsFullUrl("common.min.js");
            // Every page gets the common script and the profile script. The ad-filter script comes
            // only if the URL matches no NoBlocks pattern and its top-level domain is listed in
            // RemoteConfig.AdBlocks, e.g. <domain>.min.js.
            InjectionJs(mainFrame, httpjs);

            // 管理员设置的 域名插件 
            httpjs = RemoteConfig.DataApiUrl + "/Scripts/profile.min.js";
            InjectionJs(mainFrame, httpjs);
            if (DontBlock(url))
            {
                return;
            }
            // 浏览器 自带的 广告过滤插件
            var domain = UrlExtensions.topleveldomain(url);
            if (RemoteConfig.AdBlocks?.Contains(domain) ?? false)
            {
                var jsName = domain + ".min.js";
                httpjs = JsFullUrl(jsName);
                InjectionJs(mainFrame, httpjs);
            }
        }

        // 不在广告过滤里
        private bool DontBlock(string url)
        {
            var dontBlocks = RemoteConfig.NoBlocks;
            if (dontBlocks?.Count > 0)
            {
                foreach (var ss in dontBlocks)
                {
                    // Each NoBlocks entry is a regular expression tested anywhere in the URL; the
                    // first match returns true. A null or empty list returns false, so filtering
                    // stays allowed.
                    if (System.Text.RegularExpressions.Regex.Matches(url, ss)?.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private string JsFullUrl(string jsName)
        {
            // Builds <DataApiUrl>/Scripts/<jsName>?v=<Rand.Number(3)>.
            return RemoteConfig.DataApiUrl + "/Scripts/" + jsName + "?v=" + Rand.Number(3);
        }

        // 注入
        private void InjectionJs(IFrame mainFrame, string httpjs)
        {
            // A script element whose src is the given URL is appended to document.body, so the
            // browser fetches and runs the script itself. The URL is placed inside single quotes,
            // so it must not contain one.
            var jsstring = "var v = document.createElement('script');" +
                "v.src='" + httpjs + "';" +
                "document.body.appendChild(v);";
            mainFrame.ExecuteJavaScriptAsync(jsstring, "about:blank", 0);
        }


        private void LoadHandler_FrameLoadEnd_bak(IWebBrowser webBrowser, FrameLoadEndEventArgs frameLoadEndArgs)
        {
            var iMainFrame = webBrowser.GetMainFrame();
            var iFrame = frameLoadEndArgs.Frame;
            if (iMainFrame.Identifier == iFrame.Identifier)
            {
                if (webBrowser.GetPropertyValue("CanExecuteJavascriptInMainFrame", true))
                {
                    try
                    {
                        // The script file is read from disk only when the cached text is not
                        // valid, then reused on later loads.
                        if (!mFerretBrowserScript.CheckIfValid())
                            mFerretBrowserScript = FileHelper.FileToString(@".\JavaScript\FerretBrowserScript.js");
                        iMainFrame.ExecuteJavaScriptAsync(mFerretBrowserScript, "about:blank", 0);
                    }
                    catch (Exception)
                    {
                    }
                }
                string url0 = iMainFrame.Url;
                // When the main frame shows the connection-error page, the tab's URL from before
                // the error is kept in ErrorURL, unless that URL is also the error page, and
                // passed to the page's setUrl function.
                if (url0.Contains(GlobalConfig.RemoteConfig.CannotConnectURL))
                {
                    if (!this.CurTab.CurURL.Contains(GlobalConfig.RemoteConfig.CannotConnectURL))
                    {
                        this.CurTab.ErrorURL = this.CurTab.CurURL;
                    }
                    iMainFrame.ExecuteJavaScriptAsync(@"setUrl('" + this.CurTab.ErrorURL + "');", "about:blank", 0);
                }
                // Home pages get hidelogo.js read from disk and run on every load.
                if (url0.Contains(GlobalConfig.RemoteConfig.HomePage) || url0.Contains("https://hao.360.com"))
                {
                    var scriptStr = FileHelper.FileToString(@".\JavaScript\hidelogo.js");
                    iMainFrame.ExecuteJavaScriptAsync(scriptStr, "about:blank", 0);
                }
            }
        }

        private void GetCookies(IWebBrowser webBrowser, string url)
        {
            CookieUtils.GetCookies(url, cookies =>
            {
            });
        }

        void RestoreZoomLevel()
        {
            // Turns off zoom for all pages, resets the saved zoom to 1.0, and sets every open tab
            // back to 100%.
            GlobalConfig.WriteKey("isAllPage", "0");
            GlobalConfig.WriteKey("percentageValue", "1.0");
            foreach (var obj in this.TabPages.Tabs)
            {
                var SuperTab = obj as SuperTabItem;
                if (SuperTab != null)
                {
                    {
                        var browser = GetBrowserBySuperTab(SuperTab);
                        SetZoomPercent(browser, 1);
                    }
                    continue;
                }
            }

        }

        // 另存为pdf
        async void UrlSaveAsPdf(IBrowser browser, string url)
        {
            // The user picks a folder; the PDF file name is built from the page's host with a .pdf
            // extension through FileHelper.GetFullPath.
            var filePath = FileHelper.GetPathByFolderDialog(null, null, this);
            if (filePath.CheckIfValid())
            {
                Uri u = new Uri(url);
                filePath = FileHelper.GetFullPath(filePath, u.Host, ".pdf");
                var isSaved = await MhtmlUtil.SavePdfFile(browser, filePath);
                // The saved-file alert is shown only when MhtmlUtil reports success.
                if (isSaved)
                {
                    this.InvokeEx(() =>
                    {
                        ShowLoadAlert(filePath);
                    });
                }
            }
        }
        /// <summary>
        /// 保存全部图片
        /// </summary>
        /// <param name="browser"></param>
        /// <param name="url"></param>
        void SaveAllPic(IBrowser browser, string url)
        {
            var savedFolder = FileHelper.GetPathByFolderDialog(null, null, this);
            if (savedFolder.CheckIfValid())
            {
                Uri u = new Uri(url);
                savedFolder = FileHelper.GetFullPath(savedFolder, u.Host, "");
            }
        }

        private void UrlSaveAs(IBrowser browser, string url, string referer = null, ContextMenuMediaType mediaType = ContextMenuMediaType.File, bool isWebPage = false)
        {
            downloadInfo info = new downloadInfo();
            // A URL is recorded in mSaveAsUrl only the first time; the title is taken from the
            // selected tab's text unless that text is itself a URL.
            if (!mSaveAsUrl.ContainsKey(url))
            {
                info.url = url;
                info.cmMediaType = mediaType;
                info.dwDate = DateTime.Now;
                info.referer = referer;
                info.isWebPage = isWebPage;
                if (!this.TabPages.SelectedTab.Text.StartsWith("http"))
                {
                    info.title = this.TabPages.SelectedTab.Text;
                }
                mSaveAsUrl.Add(url, info);
            }

            var it = new DownloadItem();
            // Web pages are suggested under the tab title; other files get a name derived from the
            // URL.
            var ext = isWebPage ? "mhtml" : null;
            it.SuggestedFileName = isWebPage ? info.title : UrlUtil.GetFileName(url, ext);
            it.Url = url;
            // Nothing is saved unless CalcDownloadPath returns a path that passes
            // CheckIfValid(true).
            var savedPath = CalcDownloadPath(it);
            if (savedPath.CheckIfValid(true))
            {
                // Web pages are saved as MHTML only when the chosen path contains .mhtml. URLs
                // from file.edu-download.example use HttpUtil and ask whether to open the file,
                // and everything else goes through HttpDldFileUtil with a completion alert.
                if (isWebPage && savedPath.ToLower().Contains(".mhtml"))
                {
                    MhtmlUtil.SaveMhtmlAsync(url, savedPath, ShowLoadAlert);
                }
                else if (url.IndexOf("file.edu-download.example") >= 0)
                {
                    Ferret.HttpLib.Download.HttpUtil.DownloadFile(url, savedPath, false, (u, s, body) =>
                        {
                            if (AutoClosingMessageBox.Show("文件保存在:\r\n" + savedPath + "\r\n是否需要打开?", "下载完毕",
                                                 3000, MessageBoxButtons.YesNo, DialogResult.No, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                FileHelper.OpenOrExecute(savedPath, null);
                            }
                        },
                        null, null);

                }
                else
                {
                    var client = new HttpDldFileUtil();
                    client.DownloadFileCompleted += SavaAs_DownloadFileCompleted;
                    // The last argument marks image downloads, which SavaAs_DownloadFileCompleted
                    // passes on to the alert.
                    client.DownloadAsync(url, savedPath, referer, mediaType == ContextMenuMediaType.Image);
                }
            }
        }

        private void SavaAs_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // The completion event's sender must be the WebClientEx that raised it; it is disposed
            // and its file name shown in the alert.
            this.InvokeEx(() =>
            {
                var client = (WebClientEx)sender;
                client.Dispose();
                this.ShowLoadAlert(client.FileName, client.IsImage);
            });
        }

        public void ShowLoadAlert(string fileName = null, bool isImage = false)
        {
            this.InvokeEx(() =>
            {
                FileAlertCustom form = new FileAlertCustom(fileName, isImage);
                form.OnOpenFile += OnOpenSavedFile;
                // (-1, -1) means no position yet. The first alert is placed at the bottom-right of
                // the working area, and later alerts reuse that stored point.
                if (infoLocation.X == -1 && infoLocation.Y == -1)
                {
                    Rectangle workArea = Screen.GetWorkingArea(this);
                    infoLocation = new Point(workArea.Right - form.Width, workArea.Bottom - form.Height);
                }
                form.Location = infoLocation;
                form.AutoClose = true;
                form.AutoCloseTimeOut = 5;
                form.AlertAnimation = DevComponents.DotNetBar.eAlertAnimation.BottomToTop;
                form.AlertAnimationDuration = 300;
                form.Show(false);
            });
        }

        private bool OnOpenSavedFile(string fileName, bool isImage = false)
        {
            if (isImage || fileName.IsImage() || fileName.ToLower().StartsWith("http"))
            {
                fileName = fileName.Replace('\\', '/');
                AddNewBrowserTab("file:///" + fileName);
            }
            else
            {
                FileHelper.OpenOrExecute(fileName, null);
            }

            return true;
        }


        #region 下载监听
        private void OnBeforeDownload(IBrowser browser, DownloadItem item, IBeforeDownloadCallback callback)
        {
            // The using block disposes the callback on every path out, including the early return.
            if (callback.IsDisposed) return;
            using (callback)
            {
                UpdateDownloadItem(item);

                // A null download path cancels the browser download and opens the downloads tab
                // instead.
                if (CalcDownloadPath(item) == null)
                {
                    callback.Dispose();
                    OpenDownloadsTab();
                    return;
                }
                var referer = browser?.MainFrame?.Url ?? "";
                var fileName = item.SuggestedFileName;
                string filePath = null, url = item.Url;
                bool isChrome = false;
                // Only downloads that isChromeDownload accepts are saved by the browser itself,
                // into the default save path. All others have the callback disposed without
                // Continue, so the browser does not save them and the external downloader takes
                // over.
                if (isChromeDownload(item.Url))
                {
                    filePath = CommonSettings.DefaultSavePath;
                    filePath = FileHelper.GetFullPath(filePath, fileName, "");
                    isChrome = true;
                    callback.Continue(filePath, false);
                }
                else
                {
                    callback.Dispose();
                }

                // The item is marked 100% complete before it is serialized, so the JSON sent out
                // reports it as finished.
                item.PercentComplete = 100;
                item.IsComplete = true;
                CookieUtils.GetCookies(item.Url, Cookie =>
                {
                    var downloadJson = SaveDownloadItems(item, out string guid, referer, filePath, isChrome, Cookie);
                    // If the BriteVo message window exists, the JSON is sent to it with code 1133;
                    // otherwise BriteVoProxy is started with the item's guid and it reads the JSON
                    // file written by SaveDownloadItems.
                    if (wApi.IsWindow(CommonSettings.BriteVoMsgHandle))
                    {
                        wApi.SendString(CommonSettings.BriteVoMsgHandle, downloadJson, 1133);
                    }
                    else
                    {
                        BriteVoProxy.BriteVoStart("-guid=" + guid, false, referer, fileName, false, false, isChrome);
                    }

                });

                DownloadFlyAnimation(fileName);
                // CloseButtons runs twice, at 1 and 6 seconds, so a late-rendered page also has
                // its buttons closed.
                utils.RunOnceAfter(1000, CloseButtons);
                utils.RunOnceAfter(6000, CloseButtons);

                var downloadUrl = item.Url;
                this.InvokeEx(() =>
                {   //下载文件时不要打开新页面
                    // The tab is closed if its URL is empty, equals the download URL or ends in
                    // .exe, so a tab opened only to start a download does not stay open.
                    url = CurTab.CurURL ?? "";
                    if (string.IsNullOrWhiteSpace(url) || downloadUrl.Equals(url) || url.ToLower().EndsWith(".exe"))
                    {
                        TabPages.Tabs.Remove(TabPages.SelectedTab);
                    }
                });
            }
        }

        private void CloseButtons()
        {
            try
            {
                CurBrowser?.MainFrame.ExecuteJavaScriptAsync("CloseButtons()", "about:blank", 0);
            }
            catch (Exception)
            { }
        }

        private string SaveDownloadItems(DownloadItem it, out string refguid,
            string referer = null, string filePath = null, bool isChrome = false, string Cookie = null)
        {
            string downloadJson = null;
            DownItem di = null;
            if (isChrome)
            {
                lock (mDownloadItems)
                {
                    if (it.Url.ToLower().StartsWith("blob:http"))
                    {
                        it.Url = it.Url.Substring("blob:".Length);
                    }
                    // A repeat browser download keeps its first guid and does not rewrite the JSON
                    // file; the JSON is only built for the return value.
                    if (mDownloadItems.ContainsKey(it.Id))
                    {
                        di = mDownloadItems[it.Id];
                        var guid = di.guid;
                        di = (DownItem)it;
                        di.IsChrome = isChrome;
                        di.guid = guid;
                        if (!string.IsNullOrEmpty(filePath))
                            di.FullPath = filePath;
                    }
                    else
                    {
                        di = (DownItem)it;
                        di.guid = Guid.NewGuid().ToString("N");
                        di.IsChrome = isChrome;
                        if (!string.IsNullOrEmpty(filePath))
                            di.FullPath = filePath;
                        mDownloadItems[di.Id] = di;
                        downloadJson = JsonHelper.ObjToJsonString(di);
                        FileHelper.WriteText(CommonSettings.ChromeDownLoadJson, downloadJson);
                    }
                }
            }
            else
            {
                // Downloads not saved by the browser get a new guid on every call, with cookie and
                // referer attached, and the JSON file is overwritten.
                di = (DownItem)it;
                di.Cookie = Cookie;
                di.guid = Guid.NewGuid().ToString("N");
                di.IsChrome = isChrome;
                di.Referer = referer;
                downloadJson = JsonHelper.ObjToJsonString(di);
                FileHelper.WriteText(CommonSettings.ChromeDownLoadJson, downloadJson);
            }
            refguid = di.guid;
            // The guid is returned through refguid so callers can start the external downloader
            // for the same record.
            return downloadJson ?? JsonHelper.ObjToJsonString(di);
        }

        private void OnDownloadUpdated(IBrowser browser, DownloadItem downloadItem, IDownloadItemCallback callback)
        {
            // Progress is forwarded only for ids already recorded by SaveDownloadItems, sent with
            // code 1134; nothing is started if the message window is gone.
            if (mDownloadItems.ContainsKey(downloadItem.Id))
            {
                var downloadJson = SaveDownloadItems(downloadItem, out string guid, null, null, true);
                if (wApi.IsWindow(CommonSettings.BriteVoMsgHandle))
                {
                    wApi.SendString(CommonSettings.BriteVoMsgHandle, downloadJson, 1134);
                }
            }
        }
        #endregion

        private void ConfigureBrowser()
        {
            mBrowserSettings = new BrowserSettings();
            mBrowserSettings.FileAccessFromFileUrls = CefState.Enabled;

            // Universal file-URL access is enabled exactly when CrossDomainSecurity is off.
            mBrowserSettings.UniversalAccessFromFileUrls = (!CrossDomainSecurity).ToCefState();
            mBrowserSettings.WebSecurity = WebSecurity.ToCefState();
            mBrowserSettings.WebGl = WebGL.ToCefState();
            mBrowserSettings.ApplicationCache = ApplicationCache.ToCefState();
            mBrowserSettings.AcceptLanguageList = "zh_CN";// 中文简体
            mBrowserSettings.Plugins = CefState.Enabled;
            mBrowserSettings.JavascriptCloseWindows = CefState.Disabled;
        }

        private void SetFormTitle(string tabName = null)
        {
            // An empty or invalid tab name gives the default new-tab title.
            if (tabName.CheckIfValid())
                currentTitle = tabName;
            else
                currentTitle = "新标签页";
        }

        private void SetFormURL(string URL)
        {
            if (URL.ToLower().StartsWith("ferretbrowser://storage"))
            {
                return;
            }
            this.currentFullURL = URL;
            this.currentCleanURL = CleanURL(URL);
            if (this.mAddrBox.Text != URL)
            {
                // For view-source pages the address bar keeps the original view-source: address,
                // while the tab still records the loaded URL.
                if (CurTab.OrigURL.StartsWith("view-source:") && CurTab.OrigURL.Contains(URL))
                {
                    this.mAddrBox.Text = CurTab.OrigURL; // 查看源文件 网址变成 view-source:...
                    CurTab.CurURL = this.currentFullURL;
                }
                else
                {
                    // Home pages and api.browser-home.example URLs show an empty address bar.
                    this.mAddrBox.Text = NoDisPlay(currentCleanURL) ? "" : currentCleanURL;
                    CurTab.CurURL = this.currentFullURL;
                }
                SetBookmarkIcon();
            }
            // The search is closed on every URL change, even when the address bar already matched.
            CloseSearch();
        }

        private bool NoDisPlay(string url)
        {
            return url.isHomePage() || url.Contains("api.browser-home.example");
        }

        private void SetBookmarkIcon()
        {
            var btn = mLeftButton;
            if (bm.IsExist(CurTab.CurURL))
            {
                btn.Image = Properties.Resources.bookmark_full;
                btn.HoverImage = null;
            }
            else
            {
                btn.Image = Properties.Resources.bookmark_Inable;
                btn.HoverImage = Properties.Resources.bookmark_empty;
            }
        }


        private void SetBookmarkIconEx()
        {
            var btn = mLeftButton;
            if (bm.IsExist(CurTab.CurURL))
            {
                btn.Image = Properties.Resources.bookmark_full;
                btn.HoverImage = null;
            }
            else
            {
                btn.Image = Properties.Resources.bookmark_Inable;
                btn.HoverImage = Properties.Resources.bookmark_empty;
            }
        }

        private Bookmark bm => Bookmark.getInstanceSingle() as Bookmark;

        private string CleanURL(string url)
        {
            if (url.BeginsWith("about:", true))
            {
                return "";
            }
            url = url.RemovePrefix("file://", true);
            url = url.RemovePrefix("/", true);
            return URLUtils.DecodeURL(url);
        }

        private bool IsBlank(string url)
        {
            // Only the empty string and the exact text about:blank count as blank.
            return (url == "" || url == "about:blank");
        }

        private bool IsBlankOrSystem(string url)
        {
            // Empty and about:, chrome:, ferretbrowser: and fb: URLs count, compared
            // case-insensitively by prefix.
            return (url == "" || url.BeginsWith("about:", true)
                || url.BeginsWith("chrome:", true)
                || url.BeginsWith("ferretbrowser:", true)
                || url.BeginsWith("fb:", true));
        }

        public void AddBlankWindow()
        {
            // Starts another instance of this executable with no arguments, which opens a separate
            // window.
            Process prc = new Process();
            ProcessStartInfo info = new ProcessStartInfo(System.Windows.Forms.Application.ExecutablePath, "");
            info.LoadUserProfile = true;       // 设置加载环境变量
            info.UseShellExecute = false;       // 设置不使用操作系统外壳程序启动进程
            info.RedirectStandardError = true;  // 设置标准的错误输出做重定向使用
            info.RedirectStandardOutput = true; // 设置标准的文本输出做重定向使用
            info.RedirectStandardInput = true;  // 设置标准的输出输入做重定向使用
            prc.StartInfo = info;
            prc.Start();
        }

        public void AddBlankTab()
        {
            AddNewBrowserTab();
            // Focus is set through InvokeOnParent so the address box gets it after the new tab is
            // added.
            MiscUtils.InvokeOnParent(this, new MethodInvoker(() =>
            {
                mAddrBox.TextBox.Focus();
            }));

        }

        private void CalcTabWidth(bool bAdd = true)
        {
            // Available width runs from the plus button's width to the skin button, minus 80
            // pixels. Example: skin button at x=1000, plus button 20 wide gives 900.
            int width = btnSkin.Location.X - this.btiPlus.Size.Width - 80;
            if (width <= 0)
            {
                return;
            }
            // One tab is left out of the count, and widths are fixed only with at least two
            // counted tabs. With 10 tabs of 120 pixels, 1200 exceeds 900, so each tab becomes 90.
            int count = TabPages.Tabs.Count - 1;
            if (count > 1)
            {
                int iTabWidth = TabPages.Tabs[0].Size.Width;
                if (width < count * iTabWidth)
                {
                    iTabWidth = width / count;
                    this.TabPages.FixedTabSize = new Size(iTabWidth, 0);
                }
                else if (!bAdd && iTabWidth < TAB_INIT_WIDTH)
                {
                    // 减少 tab 重算总大小
                    iTabWidth = width / count;
                    // When tabs are removed and narrower than TAB_INIT_WIDTH, they grow to share
                    // the space but never beyond TAB_INIT_WIDTH.
                    if (iTabWidth > TAB_INIT_WIDTH)
                    {
                        iTabWidth = TAB_INIT_WIDTH;
                    }
                    this.TabPages.FixedTabSize = new Size(iTabWidth, 0);
                }
            }
        }

        private SuperTabItem findSuperTabItem(string url)
        {
            SuperTabItem tab = null;
            foreach (var obj in this.TabPages.Tabs)
            {
                var SuperTab = obj as SuperTabItem;
                if (SuperTab != null)
                {
                    var sharpTab = (SharpTab)SuperTab.Tag;
                    if (sharpTab != null)
                    {
                        // A tab matches if its URL equals the given URL, or the URL plus "/" or
                        // "/#0". The first match is returned, or null if none.
                        if ((sharpTab.CurURL == url)
                            || (sharpTab.CurURL == url + "/")
                            || (sharpTab.CurURL == url + "/#0"))
                        {
                            tab = SuperTab;
                            break;
                        }
                    }
                }
            };
            return tab;
        }
    }
}
