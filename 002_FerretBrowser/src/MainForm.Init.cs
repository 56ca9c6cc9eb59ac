/*
 * Sets up the main browser window and routes outside requests into browser tabs. The constructor
 * shows the splash form, sets paint styles and detaches the Resize handler. MainForm_Load passes
 * FormLoad back to the UI thread, and FormLoad builds the tabs, maximizes the window and
 * reattaches Resize. The address bar, search engines and bookmark bar are built only when the
 * SQLite connection callback fires, and isLoadFinish stays false until then. Window messages, the
 * frmMsg callback, the arguments file and WM_COPYDATA all open tabs or update
 * DLCommon.BriteVoHandle, and btiSearchEngines.Tag holds the active search prefix for every search
 * path.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.Forms;
using FerretBrowser.Handlers;
using FerretBrowser.LxModals;
using FerretBrowser.MyHelper;
using FerretBrowser.Properties;
using FerretBrowser.SyncData;
using Helper;
using Ferret.HttpLib;
using lxApp.Bean;
using Newtonsoft.Json;

namespace FerretBrowser
{
    internal partial class MainForm : DevComponents.DotNetBar.Controls.TabParentForm, IHostCallBack
    {
        #region fields
        private readonly SuperTooltip mToolTip = new SuperTooltip();

        /// <summary>
        /// Holds 270 only until InitTabPage replaces it with the width computed from the toolbar
        /// positions.
        /// </summary>
        private int TAB_INIT_WIDTH = 270;
        /// <summary>
        /// Ends with a backslash so that file names can be appended to it directly.
        /// </summary>
        private readonly string appPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\";
        /// <summary>
        /// 全局跨域值
        /// </summary>
        public bool WebSecurity = true;
        /// <summary>
        /// Javascript Cross domain security
        /// </summary>
        public bool CrossDomainSecurity = true;

        /// <summary>
        /// WebGL支持(ubuntu上尚未支持, 需要查看兼容性)
        /// </summary>
        public bool WebGL = true;
        /// <summary>
        /// Application Cache(Cef中此属性可禁用, 但没有得到验证)
        /// </summary>
        public bool ApplicationCache = true;

        #region private
        private Hashtable mSaveAsUrl = new Hashtable();

        private Image mWaitGif = Resources.waitting;

        private Dictionary<IWebBrowser, SharpTab> mBrowserTab = new Dictionary<IWebBrowser, SharpTab>();

        private Hashtable mSharpTab = new Hashtable();
        private Hashtable mTabIcons = new Hashtable();
        private List<string> mPopupUrls = new List<string>();

        /// <summary>
        /// 下载项
        /// </summary>
        private Dictionary<int, entity.DownItem> mDownloadItems = new Dictionary<int, entity.DownItem>();

        private double mZoomLevel = -100d;
        private List<string> lastUrl = new List<string>();
        private string lastSearch = "";
        private System.Windows.Forms.Padding pad0 = new System.Windows.Forms.Padding(0, 0, 0, 0);
        private System.Windows.Forms.Padding pad1 = new System.Windows.Forms.Padding(1, 1, 1, 1);
        /// <summary>
        /// FormLoad replaces this with the form's current Padding, and raises Top when the
        /// maximized window sits above the screen edge.
        /// </summary>
        private System.Windows.Forms.Padding mPad = new System.Windows.Forms.Padding(0, 6, 0, 0);
        private bool isFirstWindowState = true;
        private List<object> listStopPulse = new List<object>();

        #endregion private

        #region 外壳

        /// <summary>
        /// JSON file in the application data folder.
        /// </summary>
        private string styleManagerFile = FileHelper.GetFullPath(FileHelper.AppDataPath, "styleManagerFile.json");
        private LxStyleManager lxStyleManager = new LxStyleManager();
        private List<Control> ctls = new List<Control>();
        private Point infoLocation = new Point(-1, -1);
        private IntPtr briteVoHandle = IntPtr.Zero;
        #endregion
        #endregion

        public MainForm(String[] args = null)
        {
            // The splash is shown before InitializeComponent, so it stays up through the
            // constructor and FormLoad, which closes it with SetClose.
            SplashForm.instance.TopMost = true;
            SplashForm.instance.Show();
            this.args = args;
            Instance = this;
            // User painting, AllPaintingInWmPaint and double buffering make the form paint once
            // into a buffer. DefWndProc also swallows WM_ERASEBKGND, so no separate background
            // erase happens before that paint.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            // MainForm_Resize stays detached until FormLoad calls ContinueResizeEvent, so the size
            // changes made during setup do not run it.
            PauseResizeEvent();
            SetFormInitSize(10);

            this.AutoScaleMode = AutoScaleMode.Font;

            // The setting is stored as the text "1" or "0", and a missing key reads as "0". That
            // value sets both GlobalConfig.OpenPhotoSave and the photo button state.
            String v = GlobalConfig.ReadKey("DefaultOpenPhotoSave", "0");
            GlobalConfig.OpenPhotoSave = v == "1";
            SetBtiPhotos(v == "1");
        }

        private void PrintBackColor(Control control, bool Suspend)
        {

        }

        private void OnBritevoExited()
        {
            // Runs through InvokeEx on the form's thread. The handle is cleared first so nothing
            // keeps the exited window's handle. The downloads tab is removed only if it is still
            // in the tab collection, so a repeated call does nothing.
            this.InvokeEx(new Action(() =>
            {
                DLCommon.BriteVoHandle = IntPtr.Zero;
                if (downloadTab != null && TabPages.Tabs.Contains(downloadTab))
                {
                    TabPages.Tabs.Remove(downloadTab);
                }
            }));
        }
        private void OnMainWindowCreate(IntPtr mainWindowHandle)
        {
            this.InvokeEx(new Action(() =>
            {
                // The null-conditional chain skips binding when there is no downloads tab or no
                // download control inside it.
                FindDownLoadControl(downloadTab?.AttachedControl)?.BindBriteVo();
                // Sends this form's Handle through DLCommon.SendMessage with 1124, one of the
                // message numbers DefWndProc handles below.
                DLCommon.SendMessage(1124, this.Handle, null);
            }));
        }
        private void OnBritevoStarted(Process process, IntPtr mainWindowHandle)
        {
           
        }
        /// <summary>
        /// 主要用于lxDm。
        /// 万万没有想到，即使是在接收到LxDm的消息后
        /// 主窗体的Handle也不能取到,无法近作为HWND_BROADCAST的参数发给LxDm,只能此种方式发送。
        /// </summary>
        /// <param name="m"></param>
        override protected void DefWndProc(ref Message m)
        {
            // Each listed message is consumed here and not passed to base. Numbers 1124, 1128,
            // 1130 and 1131 store LParam as the shared BriteVoHandle. 1131 also opens the
            // downloads tab, and 1126 closes it without touching the handle. Any other message
            // goes to base.DefWndProc.
            switch ((uint)m.Msg)
            {
                case 1124:
                    DLCommon.BriteVoHandle = m.LParam;
                    break;
                case 1128:
                    DLCommon.BriteVoHandle = m.LParam;
                    break;
                case 1131:
                    DLCommon.BriteVoHandle = m.LParam;
                    OpenDownloadsTab();
                    break;
                case 1130:
                    DLCommon.BriteVoHandle = m.LParam;
                    break;
                case 1126:
                    CloseDownloadsTab();
                    break;
                // The process is released before OnBritevoExited clears the handle and removes the
                // downloads tab, so neither is left pointing at an exited process.
                case 1125:
                    DLCommon.ReleaseBritevoProcess();
                    OnBritevoExited();
                    break;
                // For WM_COPYDATA, lParam points to a COPYDATASTRUCT. GetLParam marshals it into a
                // managed copy, and lpData is treated as a URL.
                case WMsg.WM_COPYDATA:
                    // This instance only supplies the type that GetLParam needs.
                    COPYDATASTRUCT data = new COPYDATASTRUCT();
                    var t = data.GetType();
                    data = (COPYDATASTRUCT)m.GetLParam(t);
                    var Url = data.lpData;
                    ProcessReceive(Url);
                    break;
                // Dropping the background erase lets the double-buffered paint cover the window in
                // one step.
                case 0x0014: // WM_ERASEBKGND
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        public void OnMessageReceived()
        {
            
            this.InvokeEx(new Action(() =>
            {
                String[] arrs = null;
                String json = FileHelper.FileToString(GlobalConfig.MainFormArgs);
                if (!String.IsNullOrEmpty(json))
                {
                    arrs = JsonHelper.JsonStringToObj<string[]>(json);
                }
                if (arrs == null || arrs.Length == 0)
                {
                    BringToFront();
                }
                else if (arrs[0].ToLower().StartsWith("http"))
                {
                    AddNewBrowserTab(arrs[0]);
                }
                else if (FileHelper.IsExistFile(arrs[0]) || arrs[0].ToLower().StartsWith("file://"))
                {
                    AddNewBrowserTab(arrs[0]);
                }
                BringToFront();
            }));
        }
        private void ProcessReceive(string Url)
        {
            // Text that fails URLUtils.IsUrl is dropped without opening a tab. Exceptions from the
            // check are written to the console and go no further.
            try
            {
                if (URLUtils.IsUrl(Url))
                {
                    this.InvokeEx(new Action(() =>
                    {
                        AddNewBrowserTab(Url);
                    }));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        private void btiBm_MouseUp(object sender, MouseEventArgs e)
        {
            // Stored for every mouse button, so later menu commands know which bookmark item they
            // act on.
            mCurMenuItem = sender;
            if (e.Button == MouseButtons.Right)
            {
                var btiTab = (ButtonItem)sender;
                // The menu's Tag also carries the clicked item, whichever menu then pops up.
                menuBookMark.Tag = sender;
                if (btiTab.Name == "BOOK_MARK")
                {
                    menuBookMark.Popup(Control.MousePosition);
                }
                else if (btiTab.Name.StartsWith("I")) // Bookmark.LoadBookmarkToBar names a folder "I" + FatherID
                {
                    menuFolder.Popup(Control.MousePosition);
                }
            }
        }
        private void btiBM_Click(object sender, EventArgs e)
        {
            try
            {
                // Tag must hold the bookmark ID as a boxed long. A cast failure or a lookup
                // failure ends in the catch below, and the click then does nothing.
                ButtonItem btiTab = (ButtonItem)sender;
                var bookmark = BookmarkOrm.GetEntity((long)btiTab.Tag);
                String url = bookmark?.NetAddr;
                // A bookmark with an address opens in a new tab. An address-less folder on a Bar
                // that has child items instead pops its submenu at the cursor.
                if (!String.IsNullOrEmpty(url))
                {
                    AddNewBrowserTab(url);
                }
                else if (bookmark?.IsFolder == true && btiTab.ContainerControl is Bar && btiTab.SubItems.Count > 0)
                {
                    mCurMenuItem = btiTab;
                    btiTab.Popup(Control.MousePosition);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 初始化显示Zoom系数的Tips
        /// </summary>
        private void InitZoomTips()
        {
            // Starts hidden, re-parented onto panelAllPages and centred within it.
            tipsPanel.Visible = false;
            tipsPanel.Parent = panelAllPages;
            tipsPanel.BackColor = Color.DodgerBlue;
            tipsPanel.ForeColor = Color.White;
            ObjExtensions.MoveToCenter(tipsPanel);
        }
        /// <summary>
        /// 地址栏控件的个性化设置
        /// </summary>
        private void InitAddrControlEx()
        {
            this.barAddr.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barAddr.BackColor = Color.White;
            this.mAddrBox.TextBox.Font = this.Font;
            // The suggestion list starts at zero height and is added to the form itself, not to
            // the bar. It is placed just below panelAddrSearch and brought to front so it lies
            // over the page area.
            mAssoAddr = new AssoAddrEx();
            mAssoAddr.Height = 0;
            this.Controls.Add(mAssoAddr);
            // The bar's layout is suspended here and resumed with ResumeLayout(true) at the end,
            // so the bar lays out once after all the changes.
            barAddr.SuspendLayout();
            mAddrBox.WatermarkText = "里讯浏览器：极速、纯净   输入网址或搜索";
            mAddrBox.textBoxItem.Tooltip = "双击可全选；回车打开此网址";

            mLeftButton.Visible = mRightButton.Visible = true;
            this.mAddrBox.TextBox.TextChanged += mAddrBox_TextChanged;
            this.mAddrBox.TextBox.KeyUp += AddrTextUrl_AddrTextBoxKeyUp;
            mAddrBox.TextBox.MouseDoubleClick += OnAddrMouseDoubleClick;
            mAssoAddr.Top = panelAddrSearch.Top + panelAddrSearch.Height;
            mAssoAddr.BringToFront();
            // Links the suggestion list to the address text box and the search panel. Picks come
            // back through OnCellClicked.
            mAssoAddr.Attach(mAddrBox.TextBox, null, panelAddrSearch);
            mAssoAddr.OnCellClicked += OnCellClicked;
            mLeftButton.Image = Resources.logo16;
            mLeftButton.Text = null;
            mLeftButton.Click += BookmarkButton_Click;
            mRightButton.Text = null;
            barAddr.ResumeLayout(true);
            SetBookmarkIconEx();
            InitTbiSearch();
        }

        private void OnCellClicked(LxButtonItem button)
        {
            // A hot word is escaped and appended to the active engine prefix in
            // btiSearchEngines.Tag, with a trailing space. For example, a Tag ending "?q=" and the
            // word "a b" give "...?q=a%20b ". With no engine selected, the prefix is empty.
            if (button.urlType== UrlType.HotWords)
            {
                var text = button.word;
                text = System.Uri.EscapeDataString(text);
                var url = btiSearchEngines.Tag?.ToString() + text + " ";
                AddNewBrowserTab(url);
                return;
            }
            var p = button.url;
            if (!p.StartsWith("www.") && !p.ToLower().StartsWith("http"))
            {
                p = "www." + p;
            }
            AddNewBrowserTab(p);
        }

        private void OnAddrMouseDoubleClick(object sender, MouseEventArgs e)
        {
            mAddrBox.TextBox.SelectAll();
        }

        private void InitTbiSearch()
        {
            tbiSearch.barTextBox.Parent.Padding = new Padding(0, 0, 0, 0);
            tbiSearch.textBoxItem.WatermarkBehavior = eWatermarkBehavior.HideNonEmpty;
            tbiSearch.textBoxItem.WatermarkText = "输入搜索文字";
            tbiSearch.textBoxItem.WatermarkImage = Resources.search_inpage;
            tbiSearch.textBoxItem.KeyTips = ("双击可全选；回车搜索");
            // KeyPress uses KeyPressEventHandler, so this binds to the KeyPressEventArgs overload
            // of tbiSearch_KeyPress, which searches on '\r'.
            tbiSearch.TextBox.KeyPress += tbiSearch_KeyPress;
        }

        private void BookmarkButton_Click(object sender, EventArgs e)
        {
            BookMarkAddOrDelUrl();
        }
        #region Bookmark
        private void InitBookmark(bool bindEvent = false)
        {
            // The whole bar is rebuilt from the stored bookmarks on each call. Click and
            // right-click handlers are attached to every item it loads.
            barBookmark.SuspendLayout();
            entity.Bookmark.LoadBookmarkToBar(barBookmark, btiBookmarkMenu, btiBM_Click, btiBm_MouseUp);
            ButtonItem btiEnd = new ButtonItem()
            {
                FixedSize = new Size(barBookmark.Height, barBookmark.Height)
            };
            btiEnd.Text = "关闭";
            btiEnd.BeginGroup = true;
            btiEnd.ItemAlignment = eItemAlignment.Far;
            barBookmark.ResumeLayout(true);
            barBookmark.Invalidate();
            // Only the first call, from FormLoad's deferred setup, passes true. UpdateBookmarkBar
            // calls this again without it, and subscribing on every rebuild would add another
            // handler each time and repeat the rebuilds.
            if (bindEvent)
            {
                entity.Bookmark.UpdateBookmarkEvent += OnUpdateBookmarEvent;
                entity.Bookmark.DeleteBookmarkEvent += OnDeleteBookmarkEvent;
                entity.Bookmark.AddBookmarkEvent += OnAddBookmarkEvent;
            }
        }
        private void OnAddBookmarkEvent(long[] Ids)
        {
            // The IDs are ignored; any add, delete or update rebuilds the whole bar.
            UpdateBookmarkBar();
        }
        private void OnDeleteBookmarkEvent(long[] Ids)
        {
            UpdateBookmarkBar();
        }
        private void OnUpdateBookmarEvent(long Id)
        {
            UpdateBookmarkBar();
        }

        private void UpdateBookmarkBar()
        {
            // InvokeEx carries the rebuild onto the form's thread, whichever thread raised the
            // bookmark event.
            this.InvokeEx(new Action(() =>
            {
                InitBookmark();
            }));
        }
        private void BookMarkAddOrDelUrl()
        {
            // Toggles the bookmark for the current tab's URL. An existing one is deleted and the
            // icon is refreshed. Otherwise the URL is added with the selected tab's text as the
            // title, and AddBookMark refreshes the icon itself.
            if (bm.IsExist(CurTab.CurURL))
            {
                bm.DeleteByUrl(CurTab.CurURL);
                SetBookmarkIcon();
            }
            else
            {
                AddBookMark(CurTab.CurURL, TabPages.SelectedTab.Text);
            }
        }
        private long AddBookMark(String url, String title, bool isFolder = false, long fa = 0)
        {
            // The domain keys both the NaviStation icon lookup and the favicon read from the
            // database.
            String domain = UrlExtensions.domain(url);
            entity.BookmarkEntity en = new entity.BookmarkEntity();
            en.IconID = entity.NaviStation.getIconID(domain);

            Image img = FavIconHelper.GetFaviconFromDB(domain);

            en.Title = title;
            en.NetAddr = url;
            // Marked as home page when the URL starts with GlobalConfig.HomePage, compared without
            // case.
            en.IsHomePage = url.ToLower().StartsWith(GlobalConfig.HomePage.ToLower());
            en.IsFolder = isFolder;
            // fa is stored as the parent FatherID; 0 is the default.
            en.FatherID = fa;
            // Favicon bytes are stored only when no positive icon ID was found.
            if (en.IconID <= 0L)
            {
                en.FavIcon = img != null ? ImgHelper.ImageToBytes(img) : null;
            }
            // The ID returned by bm.Add becomes the entity's ID and is also the method's return
            // value.
            en.ID = bm.Add(en);
            var btiTab = entity.Bookmark.GetButtonItemByEntity(en);
            btiTab.Click += btiBM_Click;
            btiTab.Image = img;

            var cloneItem = (ButtonItem)btiTab.Clone();

            // The icon and bar refresh run on the form's thread. The sync call below runs on the
            // calling thread right after.
            this.InvokeEx(new Action(() =>
            {
                SetBookmarkIcon();
                barBookmark.Refresh();
            }));
            BookmarkSync.SendBookmark();

            return en.ID;
        }


        private void PopupUrlFileCallback(String result)
        {
            // The popup file is overwritten only when the result passes CheckIfValid; otherwise
            // the existing file stays.
            if (StringExtensions.CheckIfValid(result))
            {
                FileHelper.WriteText(GlobalConfig.RemoteConfig.PopupFile, result);
            }
        }

        #endregion

        private void InitTabPage()
        {
            TabPages.SuspendLayout();
            // The width is one sixth of the space left of btnSkin after the plus button and 80
            // more pixels, and integer division drops the remainder. For example, btnSkin at
            // X=1400 with a 30-wide plus button gives (1400-30-80)/6 = 215.
            int big = (btnSkin.Location.X - btiPlus.Size.Width - 80) / 6;
            TAB_INIT_WIDTH = big;
            int diff = Math.Abs(TabPages.FixedTabSize.Width - big);
            // The new size is applied only when it differs from the current fixed width by 10 or
            // more, so small changes do not relayout the tabs.
            if (diff >= 10)
            {
                TabPages.FixedTabSize = new Size(big, 0);
            }
            panelTab.Height = TabPages.Size.Height;
            TabPages.CloseButtonOnTabsAlwaysDisplayed = true;
            TabPages.CloseButtonOnTabsVisible = true;

            TabPages.ControlBox.MenuBox.Visible = true;
            TabPages.TabCloseButtonHot = Resources.CloseButtonHot;
            // With automatic closing off, closing a tab is left to the OnTabItemClose handler
            // attached below.
            TabPages.AutoCloseTabs = false;

            TabPages.TabItemClose += OnTabItemClose;
            // The home tab cannot be closed from its tab.
            homeTab.CloseButtonVisible = false;
            TabPages.ResumeLayout(false);
        }
        private void InitPanelAddrSearch()
        {
            // The find bar and the panel take the address bar's preferred height so the three line
            // up.
            barAddrUrl.Height = barAddrUrl.PreferredSize.Height;
            barFind.Height = barAddrUrl.Height;
            panelAddrSearch.Height = barAddrUrl.Height;
        }
        private void AddrTextUrl_AddrTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            // Enter is accepted both with IsHotkey's default check and with its third argument
            // true.
            if (MiscUtils.IsHotkey(e, Keys.Return) || MiscUtils.IsHotkey(e, Keys.Return, true))
            {
                string text = this.mAddrBox.TextBox.Text.Trim();
                // Blank or invalid text returns before the key is marked handled.
                if (!text.CheckIfValid())
                    return;
                text = URLUtils.PreHandleUrl(text);
                // On the home tab, or for a view-source: address, the text opens in a new tab.
                // Anywhere else it replaces the page in the current tab.
                if (this.TabPages.SelectedTab == homeTab || text.StartsWith("view-source:"))
                {
                    AddNewBrowserTab(text);
                }
                else
                {
                    LoadUrl(text);
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
                // Focus moves back to the form after navigating.
                Focus();
            }
            // When the whole address is selected, the full text is copied as Unicode text and the
            // key is consumed. Clipboard exceptions are swallowed, so a clipboard held by another
            // process just skips the copy.
            if (MiscUtils.IsHotkey(e, Keys.C, true) && MiscUtils.IsFullySelected(this.mAddrBox.TextBox))
            {
                try
                {
                    Clipboard.SetText(this.mAddrBox.TextBox.Text, TextDataFormat.UnicodeText);
                }
                catch (Exception)
                {
                    //ignore it
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        private void AssoAddr_OnCellClicked(string Url)
        {
            // Loads into the current tab, unlike OnCellClicked, which always opens a new tab.
            LoadUrl(Url);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // FormLoad is started from a task and handed back to the form's thread through
            // InvokeEx, which moves it out of the Load handler call.
            Task.Factory.StartNew(new Action(() =>
             {
                 this.InvokeEx(new Action(FormLoad));
             }));
        }
        private void FormLoad()
        {
            Text = "里讯浏览器";
            // Everything from browser configuration to bar heights runs between SuspendLayout and
            // ResumeLayout, so the form lays out once. ConfigureBrowser runs before
            // GloballyInitBrowser.
            SuspendLayout();
            ConfigureBrowser();

            GloballyInitBrowser();
            SetFormTitle();
            InitTabPage();
            InitPanelAddrSearch();
            InitAppIcon();
            InitTooltips(Controls);

            InitHotkeys();
            btiLogin.RecalcSize();
            btiLogin.Text = (GlobalConfig.IsLogin) ? "已登录" : "登录";
            SetCloseDevToolBtnVisibility();
            ReadStyleFromFile();
            InitSkinMenu();
            InitBarParentHeight();
            ResumeLayout(true);

            CurWebBrowser.Focus();
            sliderPageZoom.RaiseClick();

            WindowState = FormWindowState.Maximized;
            SetFormInitSize(8);
            d2 = DateTime.Now;
            mPad = Padding;

            // A negative Top becomes extra top padding, so content is not hidden above the screen
            // edge. For example, Top = -8 gives a padding top of 8-2 = 6.
            if (this.Top < 0)
            {
                mPad.Top = -this.Top - 2;
            }
            // Padding is assigned only when the top value actually differs.
            if (Padding.Top != mPad.Top)
            {
                if (Padding.Top != mPad.Top)
                {
                    Padding = mPad;
                }
            }
            bInitFinished = true;

            barBookmark.Invalidate();
            OpenNotice();
            // The Resize handler returns only after maximizing and the padding change, so neither
            // runs MainForm_Resize.
            ContinueResizeEvent();
            // frmMsg passes outside messages to OnReceivedOutSideMsg. The first start-up argument
            // then goes through the same path as an OpenNormalBrowser message.
            frmMsg = new frmMsg(OnReceivedOutSideMsg);
            frmMsg.Show();

            if (args != null && args.Length > 0) OnReceivedOutSideMsg(ActionMsg.OpenNormalBrowser, args[0]);

            SplashForm.instance?.SetClose();
            // Runs only when SQLiteHelper.GetDBConnection calls back, marshalled to the form's
            // thread. isLoadFinish is set last, so while InitSearchEngines selects the default
            // engine, btiOneEngine_Click does not navigate.
            void a1()
            {
                InitAddrControlEx();
                InitSearchEngines();
                InitBookmark(true);
                GlobalConfig.InitMiniDb();
                isLoadFinish = true;
            }

            MyHelper.SQLiteHelper.GetDBConnection((db) =>
            {
                this.InvokeEx(new Action(a1));
            });
        }

        private void OpenNotice()
        {
            string NoticeUrl = RemoteConfig.NoticeUrl;
            // The notice opens once for each distinct NoticeUrl, compared with the stored
            // LastNoticeUrl.
            if (!NoticeUrl.isEmpty()) {
                string v = GlobalConfig.ReadKey("LastNoticeUrl");

                if (NoticeUrl != v)
                {

                    // Delayed through utils.RunOnceAfter with 1000, then run on the form's thread.
                    utils.RunOnceAfter(1000, () =>
                    {
                        this.InvokeEx(new Action(()=>
                        {
                            try
                            {
                                AddNewBrowserTab(NoticeUrl);
                                // The URL is recorded only after the tab opened without an
                                // exception. If opening fails, the notice is tried again on the
                                // next start.
                                GlobalConfig.WriteKey("LastNoticeUrl", NoticeUrl);
                            }catch(Exception ex){
                                
                            }
                        }));
                    });


                }
            }
        }
        private lxApp.Bean.PCActiveConfig RemoteConfig
        {
            get
            {
                // Shortcut to the remote configuration held by GlobalConfig.
                return GlobalConfig.RemoteConfig;
            }
        }

        void OnReceivedOutSideMsg(ActionMsg msg, String strMsg)
        {
            // Lower-cased copy used for the prefix and file checks; a null message becomes "".
            // Messages other than the two handled below are ignored.
            var mStrMsg = strMsg?.ToLower() ?? "";
            if (msg == ActionMsg.SetDefaultSavePath)
            {
                // Stored exactly as received, without lower-casing.
                CommonSettings.DefaultSavePath = strMsg;
                return;
            }
            if (msg == ActionMsg.OpenNormalBrowser)
            {
                if (strMsg.isEmpty() || mStrMsg.StartsWith("http") || mStrMsg.ToLower().StartsWith("file://"))
                {
                    ShowNormal();
                    if(strMsg.NoEmpty())
                        AddNewBrowserTab(strMsg);
                }
                else if (FileHelper.IsExistFile(mStrMsg)
                         || FileHelper.IsExistFile(FileHelper.ToFullPath(mStrMsg)))
                {
                    ShowNormal();
                    var fullPath = FileHelper.ToFullPath(mStrMsg);
                    AddNewBrowserTab(fullPath);
                }
                else
                {
                    //if strMsg is json 
                    if (strMsg.Trim().StartsWith("["))
                    {
                        var svrArr = JsonHelper.JsonStringToObj<string[]>(strMsg);
                        if (svrArr != null)
                        {
                            ShowNormal();
                            foreach (var argu in svrArr)
                            {
                                if (argu.ToLower().StartsWith("http"))
                                {
                                    AddNewBrowserTab(argu);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ShowNormal()
        {
            this.InvokeEx(new Action(() =>
            {
                // A minimized window is restored as maximized, not normal. SwitchToThisWindow then
                // brings it to the foreground.
                base.Show();
                if (WindowState == FormWindowState.Minimized)
                {
                    WindowState = FormWindowState.Maximized;
                }
                wApi.SwitchToThisWindow(Handle, false);
            }));
        }
        /// <summary>
        /// Pause the window Resize event in the load period of windows
        /// </summary>
        private void PauseResizeEvent()
        {
            // Removing a handler that is not attached has no effect. ContinueResizeEvent adds one
            // on each call, so the two calls must stay paired.
            Resize -= MainForm_Resize;
        }
        /// <summary>
        /// Continue the resize event when the window is loaded
        /// </summary>
        private void ContinueResizeEvent()
        {
            Resize += MainForm_Resize;
        }


        #region 统计

        private void StartCount()
        {
            GlobalConfig.ToUserTimes++;
        }

        #endregion
        private void InitAppIcon()
        {
            homeTab.Icon = Properties.Resources.App16;
        }

        public Stream GetResourceStream(string filename,bool withNamespace=true)
        {
            try
            {
                // GetManifestResourceStream returns null for an unknown name, so a null result
                // means either no such resource or an exception.
                var stream = assembly.GetManifestResourceStream("FerretBrowser.Resources." + filename);
                return stream;
            }
            catch (System.Exception e)
            {
                
            }
            return null;
        }
        #region SearchEngines
        private void InitSearchEngines()
        {
            // Rebuilds the engine dropdown from storage with layout held off until the end. The
            // search text box is cleared as well.
            btiSearchEngines.SuspendLayout = true;
            Image img = null;
            tbiSearch.Text = "";
            btiSearchEngines.SubItems.Clear();
            var arrs = ((entity.SearchEngines)entity.SearchEngines.getInstanceSingle()).GetAll();
            if (arrs != null)
            {
                foreach (entity.SearchEnginesEntity en in arrs)
                {
                    ButtonItem bi = new ButtonItem();
                    bi.Click += btiOneEngine_Click;
                    bi.Text = en.title;
                    // Each item's Tag holds the engine's URL prefix, which btiOneEngine_Click
                    // copies to btiSearchEngines.
                    bi.Tag = en.netaddr;
                    img = FavIconHelper.BytesToImage(en.FavIcon);
                    bi.Image = img;
                    bi.ButtonStyle = eButtonStyle.ImageAndText;
                    bi.Name = bi.Text;
                    btiSearchEngines.SubItems.Add(bi);
                    // Each default engine sets GlobalConfig.SearchURL and becomes the active
                    // engine. If several are marked default, the last one wins.
                    if (en.IsDefault)
                    {
                        GlobalConfig.SearchURL = en.netaddr;
                        this.btiOneEngine_Click(bi, null);
                    }
                }
                arrs.Clear();
            }
            // When no engine is active yet, the first item is selected. With an empty list nothing
            // is selected and the prefix stays empty.
            if (string.IsNullOrEmpty(btiSearchEngines.Tag?.ToString() ?? "") && btiSearchEngines.SubItems.Count > 0)
            {
                this.btiOneEngine_Click(btiSearchEngines.SubItems[0], null);
            }
            btiSearchEngines.SuspendLayout = false;
        }

        private void btiOneEngine_Click(object sender, EventArgs e)
        {
            ButtonItem bi = (ButtonItem)sender;
            // An item with an empty Tag is ignored. Otherwise its image, prefix and text become
            // the active engine shown on btiSearchEngines.
            if (!string.IsNullOrEmpty(bi.Tag.ToString()))
            {
                btiSearchEngines.Image = bi.Image;
                btiSearchEngines.Tag = bi.Tag;
                btiSearchEngines.Text = bi.Text;
                btiSearchEngines.Tooltip = bi.Text;
                // Selecting an engine also navigates to it, but only after deferred start-up has
                // finished.
                if (isLoadFinish)
                {
                    btiSearchSelect_Click(bi, e);
                }
            }
        }

        private void btiSearchSelect_Click(object sender, EventArgs e)
        {
            // Loads the engine's own URL into the current tab.
            var url = (sender as ButtonItem).Tag.ToString();
            if (!string.IsNullOrEmpty(url))
            {
                LoadUrl(url);
            }
        }
        private void btiSearch_Click(object sender, EventArgs e)
        {
            // The escaped text is appended to the active prefix with a trailing space, and the
            // result opens in a new tab. Empty text gives just the prefix and the space.
            var text = tbiSearch.TextBox.Text;
            text = System.Uri.EscapeDataString(text);
            var url = btiSearchEngines.Tag?.ToString() + text + " ";
            AddNewBrowserTab(url);
        }

        private void tbiSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btiSearch_Click(sender, null);
            }
        }
        /// <summary>
        /// This overload takes KeyEventArgs, so it suits KeyDown or KeyUp. The KeyPress
        /// subscription in InitTbiSearch binds the other overload.
        /// </summary>
        private void tbiSearch_KeyPress(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btiSearch_Click(sender, null);
            }
        }
        #endregion
    }
}
