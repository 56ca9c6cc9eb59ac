/*
 * Handles the main window's UI events: in-page text search, the window buttons and resize padding,
 * the bookmark context menu, tab closing, selection and removal, moving the window by dragging the
 * tab strip, page zoom, the main menu, the address-bar helper buttons, bar height syncing and
 * download notifications. The flags isTabItemDoubleClick and mTabMoving are set on the UI thread
 * and cleared by short background threads after a sleep. This lets later handlers tell a tab
 * double-click from a strip double-click, and a tab reorder from a real removal. Work that runs
 * off the UI thread or after an await reaches controls through InvokeEx. Many actions end by
 * opening a new tab through AddNewBrowserTab with a URL from Constants or
 * GlobalConfig.RemoteConfig.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid;
using EntityFrmWork.Ex.Linq;
using Ferret.HttpLib;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.entity;
using FerretBrowser.Forms;
using FerretBrowser.Handlers;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Ferret.JsonLib;
using Helper;
using static Helper.CommonSettings;
using FerretBrowser.LxModals;
using mshtml;
using AutoUpdaterDotNET;
using System.Windows;
using FerretBrowser.SyncData;
using Ferret.CefLib.Base;
using Ferret.FormsLib;
using SplitContainer = FerretBrowser.Controls.SplitContainer;

namespace FerretBrowser
{
    internal partial class MainForm : TabParentForm, IHostCallBack
    {
        #region 地址栏搜索小图标点击事件支持函数

        /// <summary>
        /// Searches the current browser for the search box text, then gives focus back to the box.
        /// lastSearch holds the previous query. The last argument passed to Find is !findNext, so
        /// it is false when the text changed since the last call and true when the same text is
        /// searched again.
        /// </summary>
        private void FindTextOnPage(bool next = true)
        {
            // Example: typing "ab" after "a" makes findNext true; pressing Enter again on "ab"
            // makes it false.
            var findNext = (lastSearch != textSearch.Text);

            lastSearch = textSearch.Text;
            // Empty or invalid text does not search. StopFinding(true) ends the find and clears
            // its highlights.
            if (lastSearch.CheckIfValid())
            {
                var host = CurBrowser;
                host.Find(0, lastSearch, next, false, !findNext);
            }
            else
            {
                CurBrowser.StopFinding(true);
            }
            // Focus returns to the box so the user can keep typing or pressing Enter after the
            // browser has taken the find request.
            textSearch.Focus();
        }

        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            // Each edit searches forward again, so the matches follow the text as it is typed.
            FindTextOnPage(true);
        }

        private void TxtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Plain Enter searches forward. The two IsHotkey calls with their extra flags set
            // search backward instead.
            if (MiscUtils.IsHotkey(e, Keys.Enter))
                FindTextOnPage(next: true);
            if (MiscUtils.IsHotkey(e, Keys.Enter, true) || MiscUtils.IsHotkey(e, Keys.Enter, false, true))
                FindTextOnPage(false);
        }

        private void PrintSize(Control control)
        {
            foreach (Control child in control.Controls)
                PrintSize(child);
        }

        #endregion

        #region 界面事件支持

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Padding starts as pad1 for a form that is not maximized. A maximized form uses pad0
            // in fullscreen mode and mPad otherwise.
            var padding = pad1;

            if (WindowState == FormWindowState.Maximized)
            {
                padding = mIsFullscreenMode ? pad0 : mPad;
            }
            // Padding is assigned only when it differs, because each assignment makes the form lay
            // out again.
            if (Padding != padding)
            {
                Padding = padding;
            }

            // isFirstWindowState is cleared the first time a resize finds the form in the Normal
            // state.
            if (WindowState == FormWindowState.Normal && isFirstWindowState)
            {
                isFirstWindowState = false;
            }

            // Zoom tips are laid out again after every resize, whatever the window state.
            InitZoomTips();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnNormal_Click(object sender, EventArgs e)
        {
            // Opacity 0 hides the form while the button containers swap and the state changes, so
            // the in-between layout is never drawn. Opacity 1 shows it again.
            Opacity = 0;

            mNormalContainer.Visible = false;
            // This toggles mMaxContainer rather than forcing it visible, so clicking twice hides
            // both containers.
            mMaxContainer.Visible = !mMaxContainer.Visible;

            if (WindowState != FormWindowState.Normal)
            {
                WindowState = FormWindowState.Normal;
            }

            Opacity = 1;
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            Opacity = 0;
            // Resize handling is paused around the state change and resumed afterwards. The form
            // is also hidden for that time through Opacity.
            PauseResizeEvent();

            mMaxContainer.Visible = false;
            // This evaluates to true, because mMaxContainer was hidden on the line before.
            mNormalContainer.Visible = !mMaxContainer.Visible;

            if (WindowState != FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Maximized;
            }

            ContinueResizeEvent();
            Opacity = 1;
        }

        private void btnMin_Click(object sender, EventArgs e)
        {
            PauseResizeEvent();
            // Minimizing also runs between PauseResizeEvent and ContinueResizeEvent, but the form
            // is not hidden first.
            WindowState = FormWindowState.Minimized;
            ContinueResizeEvent();
        }

        private void btnSkin_Click(object sender, EventArgs e)
        {
            OpenSkinTab();
        }

        #region 右键菜单事件

        private void btiMN_OpenNewTab_Click(object sender, EventArgs e)
        {
            // mCurMenuItem is the sender stored by btiBookmarkMenu_MouseUp on a right click. This
            // direct cast throws if that sender is not a ButtonItem, and the unboxing throws
            // unless Tag holds a boxed long.
            var mi = (ButtonItem) mCurMenuItem;
            if (mi != null)
            {
                var id = (long)mi.Tag;
                // The record found by this id is cast to BookmarkEntity, and its NetAddr opens in
                // a new tab.
                var model = (BookmarkEntity) bm.Get(id);
                AddNewBrowserTab(model.NetAddr);
            }
        }

        private void btiMN_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // The id goes to bm.Delete before the button leaves barBookmark. If the cast, the
                // unboxing or that call throws, the exception is swallowed and the button stays on
                // the bar.
                var mi = mCurMenuItem as ButtonItem;
                if (mi != null)
                {
                    var id = (long)mi.Tag;
                    bm.Delete(id);
                    barBookmark.Items.Remove(mi);
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        private void btiBookmarkMenu_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu. The sender is kept both in mCurMenuItem, which
            // the menu item handlers read, and in the popup's Tag. The popup then opens at the
            // cursor's screen position.
            if (e.Button == MouseButtons.Right)
            {
                mCurMenuItem = sender;
                menuBookMarkPopUp.Tag = sender;
                menuBookMarkPopUp.Popup(Control.MousePosition);
            }
        }

        private void btiMN_OpenNewWin_Click(object sender, EventArgs e)
        {
            // Opens a blank new tab. No bookmark is involved.
            AddNewBrowserTab();
        }

        private void btiMN_CopyUrl_Click(object sender, EventArgs e)
        {
            // The bookmark comes from BookmarkOrm.GetEntity here, not from bm. Null-conditional
            // access puts an empty string on the clipboard when no record is found. The balloon
            // shows the address with a note that it was copied.
            var mi = (ButtonItem) mCurMenuItem;
            if (mi != null)
            {
                Bookmark book = null;
                var id = (long)mi.Tag;
                book = BookmarkOrm.GetEntity(id);
                Clipboard.SetDataObject(book?.NetAddr ?? "");
                this.PopupBalloon(null, mi, this.Icon, "复制链接", book?.NetAddr + "\r\n已经复制到粘贴板", 3);
            }
        }

        private void OpenBookmark(ButtonItem bti = null)
        {
            this.PopupBalloon(null, bti, this.Icon, "OpenBookmark", "正在实现", 3);
            var control = this.panelAllPages.Controls["BookmarkControl"] as BookmarkControl;
        }

        private void btiMN_Edit_Click(object sender, EventArgs e)
        {
            // Edit, NewFolder (through this handler) and ZhengLi all pass their sender to
            // OpenBookmark(ButtonItem).
            OpenBookmark((ButtonItem) sender);
        }

        private void btiMN_NewFolder_Click(object sender, EventArgs e)
        {
            btiMN_Edit_Click(sender, e);
        }

        private void btiMN_BookMarkIsShow_Click(object sender, EventArgs e)
        {
            this.PopupBalloon(null, (ButtonItem) sender, this.Icon, "btiMN_BookMarkIsShow_Click", "正在实现", 3);
        }

        private void btiMN_ZhengLi_Click(object sender, EventArgs e)
        {
            OpenBookmark((ButtonItem) sender);
        }

        private void btiMN_LoginIsShow_Click(object sender, EventArgs e)
        {
            // Reuses the login button handler, which opens the remote login URL in a new tab.
            btnLogin_Click(sender, e);
        }

        private void folder_Delete_Click(object sender, EventArgs e)
        {
            // Reuses the bookmark delete handler. That handler acts on mCurMenuItem, not on this
            // sender.
            btiMN_Delete_Click(sender, e);
        }

        #endregion

        private void btiPlus_Click(object sender, EventArgs e)
        {
            // The plus button opens a blank new tab.
            AddNewBrowserTab();
        }

        #region SuperTabControl Event

        private void OnTabItemClose(object sender, SuperTabStripTabItemCloseEventArgs e)
        {
            // First the tab to the left of the closing tab is selected. When the first tab closes,
            // the index is -1 and the selection is left to the control. Then the tab is removed
            // through InvokeEx. The browser is cleaned up in TabPages_TabRemoved.
            var tab = e.Tab as SuperTabItem;
            if (tab == null) return;

            //Switch to tab on left
            var index = TabPages.Tabs.IndexOf(tab) - 1;
            //如果关闭的不是第一个标签页，改选中标签页，选中左边的标签页
            if (index >= 0)
            {
                TabPages.SelectedTabIndex = index;
            }

            var wc = this as Control;
            wc.InvokeEx(() =>
            {
                TabPages.Tabs.Remove(tab);
            });
        }

        private void TabPages_TabRemoved(object sender, SuperTabStripTabRemovedEventArgs e)
        {
            // mTabMoving stays set for 300 ms after TabPages_TabMoved. Removal events in that time
            // are ignored, so a tab reordered by dragging keeps its browser and its mSharpTab
            // entry.
            if (mTabMoving) return;
            var tab = e.Tab as SuperTabItem;
            if (tab != null)
            {
                //禁止关闭最后一个tab，最后一个tab不为空，则不再注销字典里的标签页
                if (!isFormClosing && tab == homeTab) return;
                //关闭的若是最后一个下载标签，需要重新设定下载标签，以便下次打开
                if (!isFormClosing && tab == downloadTab)
                {
                    downloadTab = null;
                    return;
                }
                try
                {
                    // ClearBrowser runs only for a ChromiumWebBrowser that is not yet disposed.
                    // Then the split container and the browser are detached from their parents,
                    // and the container is disposed.
                    var wb = GetWebBrowserBySuperTab(tab);
                    var bowser = GetBrowserBySuperTab(tab);

                    if (wb != null && !wb.IsDisposed)
                    {
                        ClearBrowser(wb, bowser);
                    }

                    
                    var container = tab.AttachedControl as SplitContainerEx;
                    container?.Parent?.Controls?.Remove(container);
                    wb?.Parent?.Controls.Remove(wb);
                    container?.Dispose();
                }
                catch (Exception)
                {
                }
                // Exceptions in the cleanup are swallowed, so this runs after a failed cleanup too
                // and drops the tab from mSharpTab.
                mSharpTab.Remove(tab);
            }
            //标签页的宽度会随着标签页的关闭而重新计算
            if (!isFormClosing) CalcTabWidth();
        }

        private void TabPages_OnSelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            ChromiumWebBrowser wb = null;
            IBrowser bowser = null;
            try
            {
                // The mouse hook is removed from the old tab's browser before the new tab is used.
                var oldTab = e.OldValue as SuperTabItem;
                if (oldTab != null && !oldTab.IsDisposed)
                {
                    var prevWb = GetWebBrowserBySuperTab(oldTab);
                    bowser = GetBrowserBySuperTab(oldTab);
                    UnMouseHook(prevWb, bowser);
                }

                wb = this.CurWebBrowser;
                bowser = this.CurBrowser;
                // A tab with no browser leaves the address bar, title and navigation buttons as
                // they are.
                if (bowser == null) return;
                SetFormURL(bowser?.MainFrame?.Url);
                // The title comes from the browser's Tag. "新标签页" is used when the conversion
                // returns null.
                SetFormTitle(MiscUtils.ConvertToString(wb.Tag) ?? "新标签页");
                EnableBackButton(bowser.CanGoBack);
                EnableForwardButton(bowser.CanGoForward);
                if (currentFullURL != "about:blank")
                {
                    wb.Focus();//!!焦点问题，主页显示翻译表单时，除了这个函数调用，别的不能随便调用focus!        
                }
                SetCloseDevToolBtnVisibility();
                // The zoom slider is refreshed asynchronously for the newly selected browser.
                GetZoomLevelAsync(bowser);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Awaits the browser's zoom level and converts it with GetPercentByZoomLevel. The result
        /// is multiplied by 100 and truncated for the slider. A percent of 1.255 gives 125. The
        /// slider is set through InvokeEx because the continuation may run off the UI thread. This
        /// is async void, so the empty catch keeps a failure from reaching the synchronization
        /// context.
        /// </summary>
        private async void GetZoomLevelAsync(IBrowser browser)
        {
            int sliderValue;
            try
            {
                var zoomLevel = await browser.GetZoomLevelAsync();
                var perzent = GetPercentByZoomLevel(zoomLevel);
                sliderValue = (int) (perzent * 100);
                this.InvokeEx(() => { sliderPageZoom.Value = sliderValue; });
            }
            catch (Exception) { }
        }

        private async void GetZoomLevelAsync_bak(ChromiumWebBrowser browser)
        {
            int sliderValue;
            try
            {
                var zoomLevel = await browser.GetZoomLevelAsync();
                var perzent = GetPercentByZoomLevel(zoomLevel);
                sliderValue = (int)(perzent * 100);
                this.InvokeEx(() => { sliderPageZoom.Value = sliderValue; });
            }
            catch (Exception) { }
        }

        private void TabPages_SelectedTabChanging(object sender, SuperTabStripSelectedTabChangingEventArgs e)
        {
            this.InvokeEx(() =>
            {
            });
        }

        private void TabPages_SizeChanged(object sender, EventArgs e)
        {
            // Tab widths are recalculated whenever the strip resizes, except while the form is
            // closing.
            if (!isFormClosing) CalcTabWidth();
        }

        #endregion

        #region 拖动及全屏

        /// <summary>
        /// Set when a tab item is double-clicked and cleared 200 ms later.
        /// OnTabPagesMouseDoubleClick reads it to skip the maximize toggle.
        /// </summary>
        bool isTabItemDoubleClick = false;

        private void tabItem_DoubleClick(object sender, EventArgs e)
        {
            isTabItemDoubleClick = true;
            // Double-clicking a tab closes the active tab.
            CloseActiveTab();
            // The reset sleeps on its own thread so the UI thread is never blocked.
            new Thread(ResetTabItemDoubleClickFlag).Start();
        }

        private void ResetTabItemDoubleClickFlag()
        {
            Thread.Sleep(200);
            isTabItemDoubleClick = false;
        }

        private void TabPages_TabStripMouseDown(object sender, MouseEventArgs e)
        {
            // The drag is armed only for a Normal window and the left button. The form location
            // and the cursor's screen position at the press are recorded.
            if (WindowState == FormWindowState.Normal && e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                FormLocation = this.Location;
                mouseOffset = Control.MousePosition;
            }
        }

        private void TabPages_TabStripMouseMove(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Normal && e.Button == MouseButtons.Left)
            {
                // The form moves by the cursor's screen delta. Example: a press at (500,300) with
                // the form at (100,50), then the cursor at (520,290), gives offsets (-20,10) and a
                // location of (120,40). Screen coordinates are used, so moving the form does not
                // shift the reference point.
                var xOffset = 0;
                var yOffset = 0;
                if (isMouseDown)
                {
                    var point = Control.MousePosition;
                    xOffset = mouseOffset.X - point.X;
                    yOffset = mouseOffset.Y - point.Y;
                    this.Location = new Point(FormLocation.X - xOffset, FormLocation.Y - yOffset);
                }
            }
        }

        private void TabPages_TabStripMouseUp(object sender, MouseEventArgs e)
        {
            if (WindowState == FormWindowState.Normal && e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
        }

        private void TabPages_TabStripMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Strip double-clicks are handled on a background thread. It waits 10 ms first, which
            // gives tabItem_DoubleClick time to set its flag.
            new Thread(OnTabPagesMouseDoubleClick).Start();
        }

        private void OnTabPagesMouseDoubleClick()
        {
            Thread.Sleep(10);
            if (!isTabItemDoubleClick)
            {
                this.InvokeEx(() =>
                {
                    // Toggles between Maximized and Normal on the UI thread. A minimized form
                    // becomes maximized.
                    WindowState = WindowState == FormWindowState.Maximized
                        ? FormWindowState.Normal
                        : FormWindowState.Maximized;
                });
            }
        }

        #endregion 拖动及全屏

        #endregion

        #region  Message Deal

        private void webBrowserIe_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // The block runs only when Tag holds 0xE4. A Tag that is not a boxed int makes the
                // cast throw, and the catch ignores it.
                if (webBrowserIe.Tag != null && (int) webBrowserIe.Tag == 0xE4)
                {
                    ((HTMLDocument) webBrowserIe.Document.DomDocument).parentWindow.scrollTo(0, 10000);
                    // Tag is reset before the dialog and the navigation. Navigating to about:blank
                    // fires DocumentCompleted again, and with Tag at -1 this block does not
                    // repeat.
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

        public void getAllImageUrls(string urls, string href, string domain)
        {
            string[] allUrls = null;
            char[] separator = {'\r', '\n'};
            // Splits the URL list on CR and LF. An invalid input or an empty split returns before
            // any dialog is shown.
            if (StringExtensions.CheckIfValid(urls))
                allUrls = urls.Split(separator);
            if (allUrls == null || allUrls.Length == 0) return;
            var savePath = DefaultSavePath;
            // The folder dialog and the downloads run inside InvokeEx, on the UI thread.
            this.InvokeEx(() =>
            {
                savePath = FileHelper.GetPathByFolderDialog("保存所有图片到哪里", savePath,
                    this);
                if (savePath.CheckIfValid())
                {
                    var dt = DateTime.Now;
                    // The target folder is built as chosen folder, then domain, then a folder
                    // named from the current time. At 14:05:09 the time part is the long date
                    // followed by "14时5分9秒", because hour, minute and second are not zero-padded.
                    savePath = FileHelper.GetFullPath(savePath, domain);
                    savePath = FileHelper.GetFullPath(savePath,
                        dt.ToLongDateString() + dt.Hour + "时" + dt.Minute + "分" + dt.Second + "秒");
                    FileHelper.CreateDirectory(savePath);
                    UrlHelper.HttpGetImage(allUrls, savePath, 300, href);
                }
            });
        }

        #endregion

        #region 键盘鼠标钩子支持

        private void TabPages_TabMoved(object sender, SuperTabStripTabMovedEventArgs e)
        {
            // Marks a drag reorder. A background thread clears the flag after 300 ms, and
            // TabPages_TabRemoved ignores removals until then.
            mTabMoving = true;
            new Thread(ResetTabMovingFlag).Start();
        }

        private void ResetTabMovingFlag()
        {
            Thread.Sleep(300);
            mTabMoving = false;
        }

        #endregion

        #region Other Event

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
        }

        #endregion

        #region 账户登录

        private void btnLogin_Click(object sender, EventArgs e)
        {
            OpenLoginDialog();
        }

        public void OpenLoginDialog()
        {
            // Login opens the remote login URL in a new browser tab.
            AddNewBrowserTab(GlobalConfig.RemoteConfig.UserLoginUrl);
        }

        public void OpenLoginDialog_bak()
        {
            frmNewLogin newForm =  new frmNewLogin();
            
            newForm.ShowDialog();
        }

        private void OnLogin(string strUserName)
        {
            // Local bookmarks are sent before the remote ones are fetched.
            BookmarkSync.SendBookmark();
            BookmarkSync.FetchBookmark();
            //浏览器登录后批量书签同步上传和下载
        }

        #endregion 账户登录

        #region Task Button
        private void btiBookmark_Click(object sender, EventArgs e)
        {
            // The call binds to the parameterless OpenBookmark(). C# prefers an overload that
            // needs no omitted optional arguments over OpenBookmark(ButtonItem bti = null).
            OpenBookmark();
        }

        private void OpenBookmark()
        {
            AddNewBrowserTab(Constants.BookmarkUrl);
        }

        private void btiHistory_Click(object sender, EventArgs e)
        {
            OpenHistory();
        }

        private void OpenHistory()
        {
            AddNewBrowserTab(Constants.HistoryUrl);
        }

        private void btiCutScreen_Click(object sender, EventArgs e)
        {
            PrintScreen();
        }

        private void btiDevTools_Click(object sender, EventArgs e)
        {
            // Acts as a toggle. Dev tools open when the current tab's split container has none;
            // otherwise the close-dev-tools handler runs.
            if (!CurTab.SplitContainer.HasDevTools())
            {
               OpenDeveloperTools(CurWebBrowser, CurBrowser);
            }
            else
            {
                btnCloseDT_Click(btnCloseDT, null);
            }
        }

        private void sliderPageZoom_Click(object sender, EventArgs e)
        {
            // frmPageZoom is a shared instance. Removing the handler before adding it keeps
            // repeated clicks from stacking handlers, and removing one that is not attached does
            // nothing.
            var form = frmPageZoom.instance;
            form.OnPageZoom -= OnPageZoom;
            form.OnPageZoom += OnPageZoom;
            // The position comes from this form's Width and Height. With a width of 1200 and a
            // zoom form 300 wide, Left is 880.
            form.Left = this.Width - form.Width - 20;
            form.Top = this.Height - form.Height - 40;
            form.Show();
        }

        /// <summary>
        ///  页面缩放按钮事件函数
        /// </summary>
        /// <param name="percentageValue"></param>
        private void OnPageZoom(double percentageValue, bool isAllPage, bool IsRestore)
        {
            // All tabs or a restore apply the percentage to every SuperTabItem's browser.
            // Otherwise only the current browser changes. In both cases the percentage and the
            // all-pages flag (1 or 0) are saved.
            if (isAllPage || IsRestore)
            {
                foreach (var tabPage in TabPages.Tabs)
                {
                    var tab = tabPage as SuperTabItem;
                    if (tab != null)
                    {
                        var bowser = GetBrowserBySuperTab(tab);
                        SetZoomPercent(bowser, percentageValue);
                    }
                }
            }
            else
            {
                SetZoomPercent(CurBrowser, percentageValue);
            }

            GlobalConfig.WriteKey("percentageValue", percentageValue.ToString());
            GlobalConfig.WriteKey("isAllPage", (isAllPage ? 1 : 0).ToString());
        }

        /// <summary>
        ///  页面缩放按钮滑动事件函数
        /// </summary>
        private void sliderPageZoom_ValueChanging(object sender, CancelIntValueEventArgs e)
        {
            // Only changes whose source is the mouse go through. The label then shows the new
            // value, so 125 shows "网页缩放125%".
            e.Cancel = (e.EventSource != eEventSource.Mouse);

            if (!e.Cancel)
            {
                sliderPageZoom.Text = String.Format("网页缩放{0}%", e.NewValue);
            }
        }

        #endregion 任务栏按钮

        #region Command Button

        #region Ad

        private void lblAd_Click(object sender, EventArgs e)
        {
            // The ad label opens the remote OfficeUrl in a new tab.
            AddNewBrowserTab(GlobalConfig.RemoteConfig.OfficeUrl);
        }
        #endregion

        private string FullScreenTipContent = @"按 F11键 可以退出全屏模式";
        private int FullScreenTipOffsetY = 0;

        private void btiMenu_Click(object sender, EventArgs e)
        {
            // A new menu form is created for each click. Its size is scaled by the screen factors,
            // so a width of 200 at ScaleX 1.5 becomes 300. It sits under the bookmark panel,
            // right-aligned 6 px inside this form.
            var frm = new frmMainMenu();
            frm.Width = (int) (frm.Width*PrimaryScreen.ScaleX);
            frm.Height = (int) (frm.Height*PrimaryScreen.ScaleY);
            frm.Top = this.Top + this.panelBookmark.Top + panelBookmark.Height;
            frm.Left = this.Left + (this.Width - frm.Width) - 6;
            frm.MainMenuClick -= OnMainMenuClick;
            frm.MainMenuClick += OnMainMenuClick;
            frm.Show();
        }

        private void OnMainMenuClick(MainMenuAction action)
        {
            // Actions not listed here do nothing. Download reuses the download button handler with
            // btiDownload as the sender. PageZoom calls the slider handler, which ignores its null
            // arguments. Print goes through the current browser's host.
            switch (action)
            {
                case MainMenuAction.History:
                    AddNewBrowserTab(Constants.HistoryUrl);
                    break;
                case MainMenuAction.Bookmark:
                    AddNewBrowserTab(Constants.BookmarkUrl);
                    break;
                case MainMenuAction.Skin:
                    OpenSkinTab();
                    break;
                case MainMenuAction.Clear:
                    MessageBox.Show(@"已经清理完毕！", @"垃圾清理", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case MainMenuAction.Download:
                    btnDownloads_Click(this.btiDownload, EventArgs.Empty);
                    break;
                case MainMenuAction.Print:
                    CurBrowser?.GetHost()?.Print();
                    break;
                case MainMenuAction.Setting:
                    AddNewBrowserTab(Constants.SettingUrl);
                    break;
                case MainMenuAction.AccountHelper:
                    OpenQueryCSP();
                    break;
                case MainMenuAction.About:
                    About();
                    break;
                case MainMenuAction.DevTools:
                    OpenDeveloperTools(CurWebBrowser, CurBrowser);
                    break;
                case MainMenuAction.PageZoom:
                    sliderPageZoom_Click(null, null);
                    break;
                case MainMenuAction.PageSearch:
                    OpenSearch();
                    break;
                case MainMenuAction.SetDefaultBrowser:
                    MessageBox.Show(@"下个版本实现，敬请期待！", @"设置为默认", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case MainMenuAction.Feeds:
                    var feedUrl = GlobalConfig.RemoteConfig.OfficeCorp;
                    AddNewBrowserTab(feedUrl);
                    break;
                case MainMenuAction.Helps:
                    var helpUrl = GlobalConfig.RemoteConfig.OfficeHelp;
                    AddNewBrowserTab(helpUrl);
                    break;
                case MainMenuAction.Login:
                    btnLogin_Click(null, null);
                    break;
                case MainMenuAction.CheckNewVersion:
                    DLCommon.StartUpdate(true);
                    break;
            }
        }

        private void OpenQueryCSP()
        {
            // Both dialogs are modal and block this form until they close.
            var frm = new frmChafen();
            frm.ShowDialog();
        }

        private void About()
        {
            var frm = new AboutBox();
            frm.ShowDialog();
        }

        #endregion Command Button

        private void panelAllPages_BackColorChanged(object sender, EventArgs e)
        {
        }

        private void TabPages_BackColorChanged(object sender, EventArgs e)
        {
        }

        private void TabPages_Paint(object sender, PaintEventArgs e)
        {
        }

        private void mAddrBox_TextChanged(object sender, EventArgs e)
        {
            // Updates the address-bar helper buttons. Select-all shows when the box can be
            // selected, paste when the clipboard holds text, and copy when the address is not
            // empty. Clipboard access can throw when another process holds the clipboard, so
            // errors are swallowed.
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

        #region 地址栏按钮及事件

        private void mButton_SelectAll_Click(object sender, EventArgs e)
        {
            mAddrBox.TextBox.Focus();
            mAddrBox.TextBox.SelectAll();
        }

        private void mButton_Copy_Click(object sender, EventArgs e)
        {
            // A selection is copied when there is one. Otherwise the whole address goes to the
            // clipboard.
            if (mAddrBox.TextBox.SelectedText.Length > 0)
            {
                mAddrBox.TextBox.Copy();
                return;
            }
            if (mAddrBox.Text.Length > 0)
                Clipboard.SetText(mAddrBox.Text);
        }

        private void mButton_Paste_Click(object sender, EventArgs e)
        {
            // Only valid clipboard text is pasted. TextBoxBase.Paste(string) replaces the current
            // selection.
            var txt = Clipboard.GetText();
            if (txt.CheckIfValid())
                mAddrBox.TextBox.Paste(txt);
        }

        #endregion

        private void TabPages_MeasureTabItem(object sender, SuperTabMeasureTabItemEventArgs e)
        {
            if (Math.Abs(TabPages.PreferredSize.Height - homeTab.Size.Height) < 5)
            {
                var height = TabPages.Parent.Height;
                var test = TabPages.Size.Height;
            }
        }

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
        /// The login and popup-bookmark bars are set to their preferred widths. Then each bar's
        /// parent height is synced.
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
        /// Keeps a bar's parent exactly as tall as the bar. This happens only when both are visible
        /// and the heights differ, so hidden bars leave their parents alone.
        /// </summary>
        private void SetParentHeight(Control control)
        {
            if (control != null && control.Parent != null && control.Visible && control.Parent.Visible)
            {
                if (control.Parent.Height != control.Height)
                {
                    control.Parent.Height = control.Height;
                }
            }
        }

        private void barTools_BarStateChanged(object sender, BarStateChangedEventArgs e)
        {
        }

        private void panelAddrSearch_Resize(object sender, EventArgs e)
        {
            // Keeps mAssoAddr's top at the bottom edge of panelAddrSearch.
            if (mAssoAddr != null)
            {
                mAssoAddr.Top = panelAddrSearch.Top + panelAddrSearch.Height + 0;
            }
        }

        private void btiAppCenter_Click(object sender, EventArgs e)
        {
        }


        private void PulseDownButton(string fileName = null)
        {
            // Runs on the UI thread. An already pulsing button returns early, so another download
            // does not restart the pulse. Otherwise the image changes to the dot variant, the
            // pulse starts and StopPulse runs on a new thread.
            this.InvokeEx(() =>
            {
                if (btiDownload.IsPulsing) return;
                btiDownload.Image = Properties.Resources.download_dot;
                btiDownload.StopPulseOnMouseOver = true;
                btiDownload.PulseSpeed = 32;
                btiDownload.Pulse();
                listStopPulse.Add(btiDownload);
                new Thread(StopPulse).Start();
            });
            // This sits outside the lambda, so the balloon shows even when the early return
            // skipped the pulse.
            SetBalloon();
        }

        private void SetBalloon()
        {
            this.InvokeEx(() =>
            {
                // A new balloon is created on each call. It rises from the bottom, closes itself
                // after a timeout of 4, and is anchored to btiDownload with this form as its
                // owner.
                var ballon = new Balloon
                {
                    CaptionImage = Properties.Resources.download30,
                    BackColor = Color.Azure,
                    BackColor2 = Color.DeepSkyBlue,
                    CaptionText = @"新增加了一个下载任务",
                    AlertAnimationDuration = 500,
                    AlertAnimation = eAlertAnimation.BottomToTop,
                    Style = eBallonStyle.Balloon
                };
                ballon.AutoResize();
                ballon.AutoClose = true;
                ballon.AutoCloseTimeOut = 4;
                ballon.Owner = this;
                ballon.Show(btiDownload, false);
            });
        }

        private void DownloadFlyAnimationXp(string fileName = null)
        {
            Point pt = new Point(), pt2 = new Point();
            // pt and pt2 are filled inside this InvokeEx call and read later by the animation
            // step. The label's start is the button's screen point at (-2,-2) minus the panel's
            // screen origin.
            this.InvokeEx(() =>
            {
                pt = btiDownload.PointToScreen(new Point(-2, -2));
                pt2 = panelAllPages.PointToScreen(new Point(0, 0));
                lblDownAnimation.Location = new Point(pt.X - pt2.X, pt.Y - pt2.Y);
                lblDownAnimation.Image = Properties.Resources.downloadsB;
                lblDownAnimation.ImageTransparentColor = Color.FromArgb(249, 253, 255);
                lblDownAnimation.Visible = true;
                lblDownAnimation.BringToFront();
                lblDownAnimation.Update();
            });

            utils.AnimateOnControlThread(lblDownAnimation, 0, 3000, 100, t =>
            {
                // X moves linearly with t and Y with t squared, which gives a falling curve.
                // Example: start (100,20), end (-600,540) and t=0.5 give (-250,150). With t=0 the
                // label sits at the start, and with t=1 at the end.
                PointF pf1 = new PointF(pt.X - pt2.X, pt.Y - pt2.Y);
                PointF pf2 = new PointF(-pt.X, panel.Height + 40);
                float deltaX = pf2.X - pf1.X;
                float deltaY = pf2.Y - pf1.Y;
                var ppfY = (deltaY) * (t) * (t);
                var ppfX = (deltaX) * t;
                lblDownAnimation.Location = new Point((int) (pf1.X + ppfX), (int) (pf1.Y + ppfY));
            }, () =>
            {
            });
        }

        private void DownloadFlyAnimation(string fileName = null)
        {
            // Downloads use the Win7 flight animation, not the Xp variant above.
            DownloadFlyAnimationWin7(fileName);
        }
    }
}
