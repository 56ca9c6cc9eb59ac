/*
 * Handles the main browser window's tab strip, the dragging of the window by its title bar, the
 * toolbar and main-menu commands, the address-box helper buttons, the sizing of bars and the
 * feedback shown for downloads. Tab events reach each tab's Chromium control through
 * GetWebBrowserBySuperTab and GetBrowserBySuperTab. They then refresh form state shared by the
 * tabs, such as the address, title, navigation buttons and zoom slider. Some short-lived flags
 * (mTabMoving, isTabItemDoubleClick, isMouseDown) are set by one handler and read by another, and
 * background threads sleep and then clear them so that closely timed UI events can be told apart.
 * Most menu and button actions open internal or remotely configured pages through
 * AddNewBrowserTab, or show modal dialogs.
 */
namespace FerretBrowser
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.DotNetBar.Metro;
    using FerretBrowser;
    using FerretBrowser.Common;
    using FerretBrowser.Forms;
    using FerretBrowser.Handlers;
    using FerretBrowser.Properties;
    using FerretBrowser.SyncData;
    using Helper;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    internal partial class MainForm : TabParentForm, IHostCallBack
    {
        #region Method
        /// <summary>
        /// Tears down a removed tab's browser and container and drops the tab from mSharpTab.
        /// TabPages_TabMoved sets mTabMoving for 300 ms, so any removal raised during that window
        /// returns at once and leaves the tab's browser in place.
        /// </summary>
        private void TabPages_TabRemoved(object sender, SuperTabStripTabRemovedEventArgs e)
        {
            if (mTabMoving) return;
            SuperTabItem tabItem = e.Tab as SuperTabItem;
            if (tabItem != null)
            {
                // While the form stays open, the home tab is never torn down here, and the
                // download tab only has its field cleared. Neither of them reaches
                // mSharpTab.Remove.
                if (!isFormClosing && tabItem == homeTab) return;
                if (!isFormClosing && tabItem == downloadTab)
                {
                    downloadTab = null;
                    return;
                }
                try
                {
                    CefSharp.WinForms.ChromiumWebBrowser browser = GetWebBrowserBySuperTab(tabItem);
                    CefSharp.IBrowser cefBrowser = GetBrowserBySuperTab(tabItem);
                    // The Chromium control is cleaned up only if it exists and is not disposed.
                    // After that, the split container is detached from its parent and disposed,
                    // and the browser is detached from its own parent.
                    if (browser != null && !browser.IsDisposed) ClearBrowser(browser, cefBrowser);
                    var splitContainer = (Controls.SplitContainerEx)tabItem.AttachedControl;
                    splitContainer?.Parent?.Controls?.Remove(splitContainer);
                    browser?.Parent?.Controls.Remove(browser);
                    splitContainer?.Dispose();
                }
                catch (Exception)
                {
                }

                // This runs even when the teardown above threw and was swallowed, so mSharpTab
                // loses the tab in either case.
                mSharpTab.Remove(tabItem);
            }

            // Tab widths are recalculated only while the form is not closing.
            if (!isFormClosing) CalcTabWidth(false);
        }

        /// <summary>
        /// When the selection changes, the mouse hook is removed from the old tab's browser. The
        /// address, title, back and forward buttons, dev-tools close button and zoom slider are
        /// then refreshed from CurWebBrowser and CurBrowser, which now point at the new tab.
        /// </summary>
        private void TabPages_OnSelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            CefSharp.WinForms.ChromiumWebBrowser webBrowser = null;
            CefSharp.IBrowser cefBrowser = null;
            try
            {
                SuperTabItem tabItemOld = e.OldValue as SuperTabItem;
                if (tabItemOld != null && !tabItemOld.IsDisposed)
                {
                    CefSharp.WinForms.ChromiumWebBrowser oldBrowser = GetWebBrowserBySuperTab(tabItemOld);
                    cefBrowser = GetBrowserBySuperTab(tabItemOld);
                    UnMouseHook(oldBrowser, cefBrowser);
                }
                webBrowser = CurWebBrowser;
                cefBrowser = CurBrowser;
                SetFormURL(cefBrowser?.MainFrame?.Url);
                // When the tab's Tag converts to null, the default new-tab caption is used as the
                // title.
                SetFormTitle(MiscUtils.ConvertToString(webBrowser.Tag) ?? "新标签页");
                EnableBackButton(cefBrowser.CanGoBack);
                EnableForwardButton(cefBrowser.CanGoForward);
                // Focus moves into the page only when currentFullURL is not about:blank, so a
                // blank tab leaves focus where it was.
                if (currentFullURL != @"about:blank")
                {
                    webBrowser.Focus();
                }
                SetCloseDevToolBtnVisibility();
                GetZoomLevelAsync(cefBrowser);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the page's zoom level and updates the zoom UI only if that level differs by more
        /// than 1e-5 from the level the slider's percentage maps to through ZoomPercent2Level. This
        /// skips rewriting a zoom that already matches. The reported level is converted back to a
        /// percentage before it is applied.
        /// </summary>
        private async void GetZoomLevelAsync(CefSharp.IBrowser browser)
        {
            if (browser == null || browser.MainFrame == null)
            {
                return; //This can happen when opening the DevTools of a new window
            }

            var zoomLevel = await browser.GetZoomLevelAsync();
            if (Math.Abs(zoomLevel - CefSettingsHelper.ZoomPercent2Level(sliderPageZoom.Value)) > 1e-5)
            {
                SetZoomPercent(browser, CefSettingsHelper.ZoomLevel2Percent(zoomLevel), false);
            }
        }

        /// <summary>
        /// Does the same comparison as GetZoomLevelAsync, but starts from the WinForms control and
        /// resolves its IBrowser with GetBrowser before the zoom is applied.
        /// </summary>
        private async void GetZoomLevelAsync_bak(CefSharp.WinForms.ChromiumWebBrowser browser)
        {
            if (browser.MainFrame == null)
            {
                return; //This can happen when opening the DevTools of a new window
            }
            var zoomLevel = await browser.GetZoomLevelAsync();
            if (Math.Abs(zoomLevel - CefSettingsHelper.ZoomPercent2Level(sliderPageZoom.Value)) > 1e-5)
            {
                SetZoomPercent(browser.GetBrowser(), CefSettingsHelper.ZoomLevel2Percent(zoomLevel), false);
            }
        }

        private void TabPages_SelectedTabChanging(object sender, SuperTabStripSelectedTabChangingEventArgs e)
        {
            this.InvokeEx(() =>
            {
            });
        }

        /// <summary>
        /// Resizing the strip recalculates tab widths unless the form is closing.
        /// </summary>
        private void TabPages_SizeChanged(object sender, EventArgs e)
        {
            if (!isFormClosing) CalcTabWidth(false);
        }

        /// <summary>
        /// Double-clicking a tab closes the active tab and sets isTabItemDoubleClick for about 200
        /// ms. The strip's own double-click handler waits 10 ms before reading this flag, so the
        /// same double-click does not also toggle maximize.
        /// </summary>
        private void tabItem_DoubleClick(object sender, EventArgs e)
        {
            isTabItemDoubleClick = true;
            CloseActiveTab();

            var doubleClickTimer = new Thread(ResetTabItemDoubleClickFlag);
            doubleClickTimer.Start();
        }

        /// <summary>
        /// Runs on a background thread and clears the flag after 200 ms.
        /// </summary>
        private void ResetTabItemDoubleClickFlag()
        {
            Thread.Sleep(200);
            isTabItemDoubleClick = false;
        }

        /// <summary>
        /// Starts a window drag from the tab strip. In the normal window state, a left mouse-down
        /// records the form's location and the cursor's screen position as the drag origin.
        /// </summary>
        private void TabPages_TabStripMouseDown(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.isMouseDown = true;
                    this.FormLocation = this.Location;
                    this.mouseOffset = Control.MousePosition;
                }
            }
        }

        /// <summary>
        /// Each move shifts the form by the cursor's offset from the recorded origin. Example:
        /// cursor origin (500,300), form at (100,50) and cursor now at (520,310) give xDiff -20 and
        /// yDiff -10, so the form moves to (120,60).
        /// </summary>
        private void TabPages_TabStripMouseMove(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                if (e.Button == MouseButtons.Left)
                {
                    int xDiff = 0;
                    int yDiff = 0;
                    if (this.isMouseDown)
                    {
                        Point currentMousePosition = Control.MousePosition;
                        xDiff = mouseOffset.X - currentMousePosition.X;
                        yDiff = mouseOffset.Y - currentMousePosition.Y;
                        this.Location = new Point(FormLocation.X - xDiff, FormLocation.Y - yDiff);
                    }
                }
            }
        }

        /// <summary>
        /// Ends the drag. Later moves leave the form where it is until the next left mouse-down.
        /// </summary>
        private void TabPages_TabStripMouseUp(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.isMouseDown = false;
                }
            }
        }

        /// <summary>
        /// The maximize toggle is deferred to a background thread so that a tab double-click, which
        /// sets isTabItemDoubleClick first, can suppress it.
        /// </summary>
        private void TabPages_TabStripMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var doubleClickTimer = new Thread(OnTabPagesMouseDoubleClick);
            doubleClickTimer.Start();
        }

        /// <summary>
        /// After 10 ms, switches between maximized and normal on the UI thread, but only if no tab
        /// double-click set the flag. The tab flag's 200 ms lifetime covers this wait.
        /// </summary>
        private void OnTabPagesMouseDoubleClick()
        {
            Thread.Sleep(10);
            if (!isTabItemDoubleClick)
            {
                this.InvokeEx(delegate
                {
                    this.WindowState = (this.WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
                });
            }
        }

        /// <summary>
        /// Handles completion in the IE WebBrowser control. Only when its Tag holds 228 does it
        /// scroll the document down to offset 10000, open the save-as dialog and navigate to
        /// about:blank. In every case the Tag ends up as -1.
        /// </summary>
        private void webBrowserIe_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (webBrowserIe.Tag != null && (int)webBrowserIe.Tag == 228)
                {
                    mshtml.HTMLDocument doc = (mshtml.HTMLDocument)webBrowserIe.Document.DomDocument;
                    doc.parentWindow.scrollTo(0, 10 * 1000);
                    // The Tag is reset before the dialog and the navigation, so the about:blank
                    // completion that follows does not enter the save branch again.
                    webBrowserIe.Tag = -1;
                    webBrowserIe.ShowSaveAsDialog();
                    webBrowserIe.Navigate("about:blank");
                }
                webBrowserIe.Tag = -1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Takes image URLs separated by CR or LF, asks for a folder on the UI thread, and starts
        /// downloading them into a new subfolder named after the domain and a timestamp. Null or
        /// invalid input returns before any dialog is shown.
        /// </summary>
        public void getAllImageUrls(string urls, string href, string domain)
        {
            string savePath;
            string[] allUrls = null;
            char[] charArr = { '\r', '\n' };
            if (urls.CheckIfValid(false))
            {
                allUrls = urls.Split(charArr);
            }
            if (allUrls == null || allUrls.Length == 0) return;

            // The folder dialog opens on CommonSettings.DefaultSavePath.
            savePath = CommonSettings.DefaultSavePath;
            this.InvokeEx(() =>
            {
                //保存全部图片到本地目录中
                savePath = FileHelper.GetPathByFolderDialog("保存所有图片到哪里", savePath, this);
                // If the dialog yields no valid path, no folder is created and no download starts.
                if (savePath.CheckIfValid(false))
                {
                    DateTime dtDateTime = DateTime.Now;
                    savePath = FileHelper.GetFullPath(savePath, domain);
                    // The subfolder name is the long date string followed by hour, minute and
                    // second with the 时, 分 and 秒 suffixes; for 14:05:09 this ends in 14时5分9秒.
                    // Minutes and seconds are not zero-padded.
                    savePath = FileHelper.GetFullPath(savePath, dtDateTime.ToLongDateString() + dtDateTime.Hour.ToString() + "时" + dtDateTime.Minute.ToString() + "分" + dtDateTime.Second.ToString() + "秒");
                    FileHelper.CreateDirectory(savePath);

                    var dl = new Common.HttpDldFileUtil();
                    // DownloadAllAsync is not awaited. It receives the page href together with the
                    // URL list.
                    dl.DownloadAllAsync(allUrls, savePath, href, true);
                }
            });
        }
        #endregion

        /// <summary>
        /// A drag reorder sets mTabMoving for 300 ms so that TabPages_TabRemoved skips its teardown
        /// during the move.
        /// </summary>
        private void TabPages_TabMoved(object sender, SuperTabStripTabMovedEventArgs e)
        {
            mTabMoving = true;
            var resetTabMovingThread = new Thread(ResetTabMovingFlag);
            resetTabMovingThread.Start();
        }

        private void ResetTabMovingFlag()
        {
            Thread.Sleep(300);
            mTabMoving = false;
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            OpenLoginDialog();
        }

        #region 菜单功能区
        /// <summary>
        /// Opens the login URL from GlobalConfig.RemoteConfig in a new browser tab.
        /// </summary>
        public void OpenLoginDialog()
        {
            AddNewBrowserTab(GlobalConfig.RemoteConfig.UserLoginUrl);
        }

        public void OpenLoginDialog_bak()
        {
            FerretBrowser.Forms.frmLogin frmLogin = new FerretBrowser.Forms.frmLogin();
            frmLogin.ShowDialog();
        }

        /// <summary>
        /// After login, bookmarks are sent before the remote ones are fetched.
        /// </summary>
        private void OnLogin(string strUserName)
        {
            BookmarkSync.SendBookmark();
            BookmarkSync.FetchBookmark();
        }

        private void btiBookmark_Click(object sender, EventArgs e)
        {
            OpenBookmark();
        }

        private void OpenBookmark()
        {
            AddNewBrowserTab(Common.Constants.BookmarkUrl);
        }

        private void btiHistory_Click(object sender, EventArgs e)
        {
            OpenHistory();
        }

        private void OpenHistory()
        {
            AddNewBrowserTab(Common.Constants.HistoryUrl);
        }

        private void btiCutScreen_Click(object sender, EventArgs e)
        {
            PrintScreen();
        }

        /// <summary>
        /// Works as a toggle. It opens dev tools for the current tab when the tab's split container
        /// has none, and otherwise closes them through the close button's handler.
        /// </summary>
        private void btiDevTools_Click(object sender, EventArgs e)
        {
            if (!CurTab.SplitContainer.HasDevTools())
            {
                OpenDeveloperTools(CurWebBrowser, CurBrowser);
            }
            else
            {
                btnCloseDT_Click(btnCloseDT, null);
            }
        }

        /// <summary>
        /// Shows the shared frmPageZoom instance near the form's lower-right corner. Unsubscribing
        /// before subscribing keeps exactly one OnPageZoom handler attached, however many times
        /// this runs.
        /// </summary>
        private void sliderPageZoom_Click(object sender, EventArgs e)
        {
            frmPageZoom fpz = Forms.frmPageZoom.instance;
            fpz.OnPageZoom -= OnPageZoom;
            fpz.OnPageZoom += OnPageZoom;
            fpz.Left = this.Width - fpz.Width - 20;
            fpz.Top = this.Height - fpz.Height - 40;
            fpz.Show();
        }

        /// <summary>
        /// Applies the percentage to every tab when isAllPage or IsRestore is set, and otherwise
        /// only to the current tab. It then saves the percentage, and isAllPage as 1 or 0, to the
        /// config.
        /// </summary>
        private void OnPageZoom(double percentageValue, bool isAllPage, bool IsRestore)
        {
            if (isAllPage || IsRestore)
            {
                // Entries in TabPages.Tabs that are not SuperTabItem are skipped.
                foreach (var o in TabPages.Tabs)
                {
                    if (o is SuperTabItem tabItem)
                    {
                        CefSharp.IBrowser cefBrowser = GetBrowserBySuperTab(tabItem);
                        SetZoomPercent(cefBrowser, percentageValue, false);
                    }
                }
            }
            else
            {
                SetZoomPercent(CurBrowser, percentageValue, false);
            }
            GlobalConfig.WriteKey("percentageValue", percentageValue.ToString() ?? "");
            GlobalConfig.WriteKey("isAllPage", (isAllPage ? 1 : 0).ToString() ?? "");
        }

        /// <summary>
        /// Only changes made with the mouse are allowed; changes from any other source are
        /// cancelled. The caption shows the new percentage only for allowed changes.
        /// </summary>
        private void sliderPageZoom_ValueChanging(object sender, CancelIntValueEventArgs e)
        {
            e.Cancel = e.EventSource != eEventSource.Mouse;
            if (!e.Cancel)
            {
                sliderPageZoom.Text = $"网页缩放{e.NewValue}%";
            }
        }

        private void lblAd_Click(object sender, EventArgs e)
        {
            AddNewBrowserTab(GlobalConfig.RemoteConfig.OfficeUrl);
        }

        /// <summary>
        /// Creates a new frmMainMenu on each click, scales it by the primary screen's X and Y
        /// factors, and places it just below the bookmark panel, 6 pixels in from the form's right
        /// edge.
        /// </summary>
        private void btiMenu_Click(object sender, EventArgs e)
        {
            frmMainMenu frm = new frmMainMenu();
            frm.Width = (int)(frm.Width * PrimaryScreen.ScaleX);
            frm.Height = (int)(frm.Height * PrimaryScreen.ScaleY);
            frm.Top = this.Top + panelBookmark.Top + panelBookmark.Height;
            frm.Left = this.Left + this.Width - frm.Width - 6;
            frm.MainMenuClick -= OnMainMenuClick;
            frm.MainMenuClick += OnMainMenuClick;
            frm.Show();
        }

        /// <summary>
        /// Dispatches a main-menu action. An action without a case does nothing.
        /// </summary>
        private void OnMainMenuClick(Common.MainMenuAction action)
        {
            switch (action)
            {
                case Common.MainMenuAction.SetDefaultBrowser:
                    MessageBox.Show("下个版本实现，敬请期待！", "设置为默认", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case Common.MainMenuAction.History:
                    AddNewBrowserTab(Common.Constants.HistoryUrl);
                    break;
                case Common.MainMenuAction.Bookmark:
                    AddNewBrowserTab(Common.Constants.BookmarkUrl);
                    break;
                case Common.MainMenuAction.Skin:
                    OpenSkinTab();
                    break;
                case Common.MainMenuAction.Clear:
                    MessageBox.Show("已经清理完毕！", "垃圾清理", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case Common.MainMenuAction.Download:
                    // Download and Login go through the button click handlers so that they behave
                    // the same as a click.
                    btnDownloads_Click(btiDownload, EventArgs.Empty);
                    break;
                case Common.MainMenuAction.Print:
                    CurBrowser?.GetHost()?.Print();
                    break;
                case Common.MainMenuAction.Setting:
                    AddNewBrowserTab(Common.Constants.SettingUrl);
                    break;
                case Common.MainMenuAction.AccountHelper:
                    OpenQueryCSP();
                    break;
                case Common.MainMenuAction.About:
                    About();
                    break;
                case Common.MainMenuAction.DevTools:
                    OpenDeveloperTools(CurWebBrowser, CurBrowser);
                    break;
                case Common.MainMenuAction.PageZoom:
                    // Passing null for sender and args works because sliderPageZoom_Click reads
                    // neither.
                    sliderPageZoom_Click(null, null);
                    break;
                case Common.MainMenuAction.PageSearch:
                    OpenSearch();
                    break;
                case Common.MainMenuAction.Feeds:
                    string strUrl = GlobalConfig.RemoteConfig.OfficeCorp;
                    AddNewBrowserTab(strUrl);
                    break;
                case Common.MainMenuAction.Helps:
                    string exeUrl = GlobalConfig.RemoteConfig.OfficeHelp;
                    AddNewBrowserTab(exeUrl);
                    break;
                case Common.MainMenuAction.Login://登录
                    this.btnLogin_Click(null, null);
                    break;
                case Common.MainMenuAction.CheckNewVersion://检查新版本
                    DLCommon.StartUpdate(true);
                    break;

            }
        }

        private void OpenQueryCSP()
        {
            frmChafen frm = new frmChafen();
            frm.ShowDialog();
        }

      
        private void About()
        {
            AboutBox ab = new AboutBox();
            ab.ShowDialog();
        }
        #endregion

        private void panelAllPages_BackColorChanged(object sender, EventArgs e)
        {
        }

        private void TabPages_BackColorChanged(object sender, EventArgs e)
        {
        }

        private void TabPages_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// 经常处理掉TextBox.SelectedText的异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mAddrBox_TextChanged(object sender, EventArgs e)
        {
            // Runs on the UI thread. Select All is shown when the text box can take a selection,
            // Paste when the clipboard holds text, and Copy when the box is not empty. The bar is
            // then refreshed so the changes appear.
            this.InvokeEx(() =>
            {
                try
                {
                    mButton_SelectAll.Visible = mAddrBox.TextBox.CanSelect;
                    mButton_Paste.Visible = Clipboard.ContainsText();
                    mButton_Copy.Visible = mAddrBox.Text.Length > 0;
                    barAddr.Refresh();
                }
                catch (Exception)
                {
                }
            });
        }

        private void mButton_SelectAll_Click(object sender, EventArgs e)
        {
            mAddrBox.TextBox.Focus();
            mAddrBox.TextBox.SelectAll();
        }

        /// <summary>
        /// Copies only the selection when there is one, otherwise the whole address. An empty box
        /// copies nothing.
        /// </summary>
        private void mButton_Copy_Click(object sender, EventArgs e)
        {
            if (mAddrBox.TextBox.SelectedText.Length > 0)
            {
                mAddrBox.TextBox.Copy();
            }
            else if (mAddrBox.Text.Length > 0)
            {
                Clipboard.SetText(mAddrBox.Text);
            }
        }

        /// <summary>
        /// Inserts clipboard text only if it passes CheckIfValid. TextBox.Paste(string) replaces
        /// the current selection with it.
        /// </summary>
        private void mButton_Paste_Click(object sender, EventArgs e)
        {
            string strClip = Clipboard.GetText();
            if (strClip.CheckIfValid(false))
            {
                mAddrBox.TextBox.Paste(strClip);
            }
        }

        private void TabPages_MeasureTabItem(object sender, SuperTabMeasureTabItemEventArgs e)
        {//处理Bug：父控件和子控件高度不一致是，会报一些困扰人的错，又不影响功能
            if (Math.Abs(TabPages.PreferredSize.Height - homeTab.Size.Height) < 5)
            {
                int panelHeight = TabPages.Parent.Height;
                int tabstripHeight = TabPages.Size.Height;
            }
        }

        /// <summary>
        /// Each bar's resize handler makes the bar's parent panel match the bar's height.
        /// </summary>
        private void TabPages_Resize(object sender, EventArgs e)
        {
            SetParentHeight(TabPages);
        }

        private void barBookmark_Resize(object sender, EventArgs e)
        {
            SetParentHeight(barBookmark);
            barBookmark.Refresh();
        }

        private void barAddrUrl_Resize(object sender, EventArgs e)
        {
            SetParentHeight(barAddrUrl);
        }

        /// <summary>
        /// Sizes the login and bookmark-popup bars to their preferred widths, then syncs each of
        /// the three bars' parent heights once.
        /// </summary>
        private void InitBarParentHeight()
        {
            barLogin.Width = barLogin.PreferredSize.Width;
            barPopBookmark.Width = barPopBookmark.PreferredSize.Width;
            SetParentHeight(TabPages);
            SetParentHeight(barBookmark);
            SetParentHeight(barAddrUrl);
        }

        /// <summary>
        /// Copies the control's height to its parent only when both are visible and the heights
        /// differ. Hidden bars never resize their panels, and equal heights cause no extra layout.
        /// </summary>
        private void SetParentHeight(Control control)
        {
            if (control != null
                && control.Parent != null
                && control.Visible
                && control.Parent.Visible
                && control.Parent.Height != control.Height)
            {
                control.Parent.Height = control.Height;
            }
        }

        private void barTools_BarStateChanged(object sender, BarStateChangedEventArgs e)
        {
        }

        private void panelAddrSearch_Resize(object sender, EventArgs e)
        {
            // Keeps mAssoAddr positioned directly below panelAddrSearch whenever that panel
            // resizes.
            if (mAssoAddr != null) mAssoAddr.Top = panelAddrSearch.Top + panelAddrSearch.Height;
        }

        private void btiAppCenter_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// If the download button is not already pulsing, switches it to the dotted image, starts
        /// the pulse and queues the button in listStopPulse. A StopPulse thread ends the pulse
        /// about 1.5 s later. The balloon is shown on every call, whether or not a pulse started.
        /// </summary>
        private void PulseDownButton(string fileName = null)
        {
            this.InvokeEx(() =>
            {
                if (!btiDownload.IsPulsing)
                {
                    btiDownload.Image = Resources.download_dot;
                    btiDownload.StopPulseOnMouseOver = true;
                    btiDownload.PulseSpeed = 32;
                    btiDownload.Pulse();
                    listStopPulse.Add(btiDownload);
                    var stopPulseThread = new Thread(StopPulse);
                    stopPulseThread.Start();
                }
            });
            SetBalloon();
        }

        /// <summary>
        /// Shows a balloon anchored to the download button. It slides in from bottom to top over
        /// 500 ms and closes by itself after AutoCloseTimeOut of 4.
        /// </summary>
        private void SetBalloon()
        {
            this.InvokeEx(() =>
            {
                var balloon = new DevComponents.DotNetBar.Balloon()
                {
                    CaptionImage = Resources.download30,
                    BackColor = Color.Azure,
                    BackColor2 = Color.DeepSkyBlue,
                    CaptionText = "新增加了一个下载任务",
                    AlertAnimationDuration = 500,
                    AlertAnimation = eAlertAnimation.BottomToTop,
                    Style = eBallonStyle.Balloon
                };
                balloon.AutoResize();
                balloon.AutoClose = true;
                balloon.AutoCloseTimeOut = 4;//s 秒后消失
                balloon.Owner = this;
                balloon.Show(btiDownload, false);
            });
        }

        /// <summary>
        /// The start and end points are computed on the UI thread. The start is the selected tab
        /// strip's location converted to form coordinates, and the end is the top-left of the
        /// download button's bounds. The label then moves along the line between them and is hidden
        /// when the animation finishes.
        /// </summary>
        private void DownloadFlyAnimationXp(string fileName = null)
        {
            Point pt = new Point();
            Point pt2 = new Point();
            this.InvokeEx(() =>
            {
                lblDownAnimation.ImageAlign = ContentAlignment.MiddleLeft;
                Point p = TabPages.SelectedTab.TabStrip.Location;
                pt = PointToClient(TabPages.PointToScreen(p));
                pt2 = new Point(this.btiDownload.Bounds.X, this.btiDownload.Bounds.Y);
            });

            utils.AnimateOnControlThread(this.lblDownAnimation, 0.0f, 3000.0f, 100, 
                p => Animate(lblDownAnimation, pt, pt2, p), () => lblDownAnimation.Hide());
        }

        /// <summary>
        /// Interpolates linearly by progress: from (0,0) to (200,100) at progress 0.5 gives
        /// (100,50). Each step also shows the label and brings it to the front so it draws over
        /// other controls.
        /// </summary>
        private void Animate(Label label, Point from, Point to, float progress)
        {
            label.Location = new Point(from.X + (int)((to.X - from.X) * progress), from.Y + (int)((to.Y - from.Y) * progress));
            label.Visible = true;
            label.BringToFront();
        }

        private void DownloadFlyAnimation(string fileName = null)
        {
            DownloadFlyAnimationXp(fileName);
        }

        /// <summary>
        /// Clicking while the button is checked turns image saving off and writes 0 to
        /// DefaultOpenPhotoSave. Clicking while it is unchecked opens frmPhotoOption modally, and
        /// that form reports its choice through the SetBtiPhotos callback.
        /// </summary>
        private void btiPhotos_Click(object sender, EventArgs e)
        {
            if (btiPhotos.Checked)
            {
                GlobalConfig.OpenPhotoSave = false;
                GlobalConfig.WriteKey("DefaultOpenPhotoSave", "0");//保存，主要用于禁用交互，记录到配置中
                SetBtiPhotos(false);
            }
            else
            {
                frmPhotoOption frmPhoto = new frmPhotoOption(delegate (bool open) { SetBtiPhotos(open); });
                frmPhoto.ShowDialog();
            }
        }

        /// <summary>
        /// Keeps the button's checked state, icon and tooltip matched to whether image saving is
        /// on.
        /// </summary>
        private void SetBtiPhotos(bool bOpen)
        {
            btiPhotos.Checked = bOpen;
            btiPhotos.Image = bOpen ? Resources.PhotosAppOpen : Resources.PhotosApp;
            btiPhotos.Tooltip = bOpen ? "已打开保存图片功能" : "已经关闭保存图片功能。此功能打开后，将保存浏览网页中的所有图片到指定的文件夹";
        }

        /// <summary>
        /// Runs on a background thread. After 1.5 s it stops each queued ButtonItem and clears its
        /// key tips, or stops each ButtonX and hides it. It then empties listStopPulse on the UI
        /// thread, the same thread where PulseDownButton adds to the list.
        /// </summary>
        private void StopPulse()
        {
            Thread.Sleep(1500);
            this.InvokeEx(() =>
            {
                foreach (var v in listStopPulse)
                {
                    if (v is ButtonItem btn)
                    {
                        btn?.StopPulse();
                        btn.KeyTips = "";
                    }
                    if (v is ButtonX button)
                    {
                        button?.StopPulse();
                        button.Visible = false;
                    }
                }
                listStopPulse.Clear();
            });
        }

        /// <summary>
        /// Disposes the designer's component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
