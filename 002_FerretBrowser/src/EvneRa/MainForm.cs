/*
 * Main browser window. The constructor shows the splash screen, sets the paint styles and detaches
 * resize handling. The Load event then runs FormLoad on the UI thread, which builds the tabs,
 * address bar, search engines and bookmark bar and reattaches resize handling at the end. Requests
 * to open pages come from command-line arguments, WM_COPYDATA messages, an args file, the outside
 * message form, the address box, bookmarks and the search box, and all end in AddNewBrowserTab or
 * LoadUrl. Window messages from the separate BRITEVO process store its handle in
 * DLCommon.BriteVoHandle and open or close the downloads tab.
 */
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using EvneRa.Common;
using EvneRa.Component;
using EvneRa.DB;
using EvneRa.entity;
using EvneRa.Handlers;
using EvneRa.LxJson;
using EvneRa.LxUtils;
using EvneRa.LxUtils.ext;
using EvneRa.Models;
using EvneRa.MyHelper;
using EvneRa.SyncData;
using EvneRa.Test_Window;
using Helper;
using lxApp;
using lxApp.Bean;
using lxApp.Helper;
using lxControlLib;
using Newtonsoft.Json;
using static Helper.IniFile;
using static Helper.wApi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using EvneRa.LxModals;
using EvneRa.Forms;
using HtmlAgilityPack;
using EvneRa.Forms.Test_pulse;
using EvneRa.Models.MyModels;
using Microsoft.Threading.Tasks;
using System.Net.Http;

namespace EvneRa
{
    internal partial class MainForm : DevComponents.DotNetBar.Controls.TabParentForm, IHostCallBack
    {
        #region vars
        /// <summary>
        /// InitTabPage overwrites this starting value with the width it computes from the toolbar
        /// layout.
        /// </summary>
        private int TAB_INIT_WIDTH = 270;
        private SuperTooltip mToolTip = new SuperTooltip();
        private Image mWaitGif = Properties.Resources.waitting;

        private Hashtable mSaveAsUrl = new Hashtable();
        #endregion

        private List<object> listStopPulse = new List<object>();
        /// <summary>
        /// The directory of the running executable, with a trailing backslash so file names can be
        /// appended directly.
        /// </summary>
        private string appPath = Path.GetDirectoryName(Application.ExecutablePath) + "\\";
        #region webbrowser
        public bool WebSecurity = true;
        public bool CrossDomainSecurity = true;
        public bool WebGL = true;
        public bool ApplicationCache = true;
        //store cef tabs with a url as the key
        //keep track of tabs so they can be reloaded with the same value from the source tab
        readonly Dictionary<IWebBrowser, SharpTab> mBrowserTab = new Dictionary<IWebBrowser, SharpTab>();
        Hashtable mSharpTab = new Hashtable();
        Hashtable mTabIcons = new Hashtable();

        //Url Pop Ups waiting to be handled.
        private List<string> mPopupUrls = new List<string>();


        /// <summary>
        /// The full path of the styleManagerFile.json file under FileHelper.AppDataPath.
        /// </summary>
        private string styleManagerFile = FileHelper.GetFullPath(FileHelper.AppDataPath, "styleManagerFile.json");
        private LxStyleManager lxStyleManager = new LxStyleManager();

        private List<Control> ctls = new List<Control>();

        private Point infoLocation = new Point(-1, -1);
        #endregion


        private Dictionary<int, DownItem> mDownloadItems = new Dictionary<int, DownItem>();

        private IntPtr briteVoHandle = IntPtr.Zero;

        private double mZoomLevel = -100d;
        private List<string> lastUrl = new List<string>();
        private string lastSearch = "";
        private System.Windows.Forms.Padding pad0 = new System.Windows.Forms.Padding(0, 0, 0, 0);
        private System.Windows.Forms.Padding pad1 = new System.Windows.Forms.Padding(1, 1, 1, 1);
        /// <summary>
        /// FormLoad replaces this with the form's own Padding, raising Top when the maximized form
        /// sits above the screen edge.
        /// </summary>
        private System.Windows.Forms.Padding mPad = new System.Windows.Forms.Padding(0, 6, 0, 0);
        private bool isFirstWindowState = true;

        /// <summary>
        /// args may be null. It is kept for FormLoad, which forwards args[0] as an OpenUrl message
        /// once the window is ready.
        /// </summary>
        public MainForm(string[] args = null)
        {
            // The splash is topmost and shown before InitializeComponent, so it covers the slow
            // construction. FormLoad closes it as its last step.
            SplashForm.instance.TopMost = true;
            SplashForm.instance.Show();

            this.args = args;
            MainForm.Instance = this;
            this.SetStyle(ControlStyles.UserPaint, true);
            // 不允许控件自己绘背景，而是由父控件绘制。 即绘制子控件的 BackColor的时候有透明效果  
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // 不重绘背景  
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            // 双缓冲 防止闪烁 在击该属性时，控件的大小与控件中的内容更改时，控件会重绘
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // 优化双缓冲
            InitializeComponent();

            // The Resize handler is detached so that the sizing calls here and in FormLoad do not
            // run MainForm_Resize on a half-built form. ContinueResizeEvent reattaches it at the
            // end of FormLoad.
            PauseResizeEvent();
            SetFormInitSize(10);

            this.AutoScaleMode = AutoScaleMode.Font;

            // Only the exact value "1" turns photo saving on. A missing key reads as "0", and any
            // other text also leaves it off.
            string pHomeTab = GlobalConfig.ReadKey("DefaultOpenPhotoSave", "0");

            GlobalConfig.OpenPhotoSave = pHomeTab == "1";

            SetBtiPhotos(pHomeTab == "1");
        }

        #region draw

        private void PrintBackColor(Control control, bool Suspend)
        {
        }
        #endregion
        #region britevo
        private void OnBritevoExited()
        {
            // The body runs through InvokeEx because the exit notice can arrive off the UI thread.
            // The downloads tab is removed only while it is still in the tab strip.
            Helper.ControlExtensions.InvokeEx(this, new Action(() =>
            {
                DLCommon.BriteVoHandle = IntPtr.Zero;
                if (downloadTab != null)
                {
                    if (TabPages.Tabs.Contains(downloadTab))
                    {
                        TabPages.Tabs.Remove(downloadTab);
                    }
                }
            }));
        } 
        #endregion
        #region mWaitForBritevo
        private void OnMainWindowCreate(IntPtr mainWindowHandle)
        {
            // The null-conditional calls skip binding when there is no downloads tab or no
            // download control inside it. The init-complete message is still sent with this form's
            // Handle.
            Helper.ControlExtensions.InvokeEx(this, new Action(() =>
            {
                FindDownLoadControl(downloadTab?.AttachedControl)?.BindBriteVo();
                DLCommon.SendMessage(LxProgram.WM_BRITEVO_INIT_COMPLETE, Handle);
            }));
        }
        #endregion
        #region mBritevoProcess
        private void OnBritevoStarted(Process process, IntPtr mainWindowHandle)
        {
        }
        #endregion
        #region --------------------------------------------消息处理函数 WndProc()

        /// <summary>
        /// Every case except default returns without calling base.DefWndProc, so those messages get
        /// no default handling. Swallowing WM_ERASEBKGND (20) leaves the background unerased, which
        /// works with the double-buffer styles set in the constructor.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            switch ((uint)m.Msg)
            {
                // Processes a notification from BRITEVO.exe，接受消息 lxdm启动消息
                case LxProgram.WM_BRITEVO_INIT_COMPLETE:
                    // Several BRITEVO notices carry the process's window handle in LParam. Each
                    // one overwrites DLCommon.BriteVoHandle, so the most recent notice wins.
                    DLCommon.BriteVoHandle = m.LParam;
                    break;
                // Processes a notification from BRITEVO.exe，接受消息 窗口创建消息
                case LxProgram.WM_BRITEVO_WINDOW_CREATED:
                    DLCommon.BriteVoHandle = m.LParam;
                    break;
                // Processes a notification from BRITEVO.exe，主界面显示完成
                case LxProgram.WM_BRITEVO_MAIN_WINDOW_CREATE:
                    DLCommon.BriteVoHandle = m.LParam;
                    // Only this notice also opens the downloads tab, after the handle has been
                    // stored.
                    OpenDownloadsTab();
                    break;
                case 1130:
                    DLCommon.BriteVoHandle = m.LParam;
                    break;
                case 1126:
                    // The tab is closed, but the stored handle is left as it is.
                    CloseDownloadsTab();
                    break;
                // BRITEVO.exe退出
                case 1125:
                    // The process is released first. OnBritevoExited then clears the handle and drops
                    // the tab on the UI thread.
                    DLCommon.ReleaseBritevoProcess();
                    OnBritevoExited();
                    break;
                // WM_COPYDATA
                case 74:
                    // GetLParam marshals the struct that lParam points at into a managed
                    // COPYDATASTRUCT of the given type.
                    Helper.COPYDATASTRUCT cost = default(Helper.COPYDATASTRUCT);
                    Type ty = cost.GetType();
                    // lParam                              Contains a pointer to a COPYDATASTRUCT that contains a 32-bit value
                    //to be passed to the receiving application, the size of the data, and a pointer to the data itself.


                    Helper.COPYDATASTRUCT cds = (Helper.COPYDATASTRUCT)m.GetLParam(ty);
                    // The string is handed to ProcessReceive, which opens a tab only if
                    // URLUtils.IsUrl accepts it. Any other text is dropped.
                    string rdata = cds.lpData;
                    ProcessReceive(rdata);
                    break;
                // WM_ERASEBKGND
                case 20:
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
        public void OnMessageReceived()
        {
            Helper.ControlExtensions.InvokeEx(this, new Action(delegate
            {
                string[] args = null;
                string text2 = Helper.FileHelper.FileToString(EvneRa.Common.GlobalConfig.MainFormArgs);
                if (!string.IsNullOrEmpty(text2))
                {
                    args = Helper.JsonHelper.JsonStringToObj<string[]>(text2);
                }
                if (args == null || args.Length == 0)
                {
                    base.BringToFront();
                }
                else if (args[0].ToLower().StartsWith("http"))
                {
                    this.AddNewBrowserTab(args[0]);
                    base.BringToFront();
                }
                else if (Helper.FileHelper.IsExistFile(args[0]) || args[0].ToLower().StartsWith("file://"))
                {
                    this.AddNewBrowserTab(args[0]);
                    base.BringToFront();
                }
                else
                {
                    base.BringToFront();
                }
            }));
        }
        //接收消息处理
        private void ProcessReceive(string Url)
        {
            // An exception from the URL check or from InvokeEx is written to the console and not
            // rethrown, so a bad message cannot escape DefWndProc.
            try
            {
                if (URLUtils.IsUrl(Url))
                {
                    Helper.ControlExtensions.InvokeEx(this, new Action(() =>
                    {
                        this.AddNewBrowserTab(Url);
                    }));
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        #endregion
        #region WinSizeApi

        private void btiBm_MouseUp(object sender, MouseEventArgs e)
        {
            // The sender is recorded for every mouse button, not only right-clicks. A right-click
            // picks the context menu from the item's Name: BOOK_MARK or FOLDER. Other names show
            // nothing.
            mCurMenuItem = sender;
            if (e.Button == MouseButtons.Right)
            {
                ButtonItem bm = (ButtonItem)sender;

                menuBookMark.Tag = sender;
                if (bm.Name == "BOOK_MARK")
                {
                    menuBookMark.Popup(MousePosition);
                }
                else if (bm.Name == "FOLDER")
                {
                    menuFolder.Popup(MousePosition);
                }
            }
        }
        private void btiBM_Click(object sender, EventArgs e)
        {
            // The Tag must hold a boxed long bookmark id. Any other value fails the unboxing cast,
            // and that exception, like every other one here, is swallowed.
            try
            {
                ButtonItem bm = (ButtonItem)sender;
                var ormBookmark = BookmarkOrm.GetEntity((long)bm.Tag);
                string url = ormBookmark?.NetAddr;
                if (!string.IsNullOrEmpty(url))
                {
                    this.AddNewBrowserTab(url);
                }
                else if (ormBookmark?.IsFolder == true && bm.ContainerControl is Bar)
                {
                    if (bm.SubItems.Count > 0)
                    {
                        mCurMenuItem = bm;
                        bm.Popup(MousePosition);
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        /// <summary>
        /// The panel is moved into panelAllPages, hidden, and centered there, ready to be shown
        /// later.
        /// </summary>
        private void InitZoomTips()
        {
            tipsPanel.Visible = false;
            tipsPanel.Parent = panelAllPages;
            tipsPanel.BackColor = Color.DodgerBlue;
            tipsPanel.ForeColor = Color.White;
            ObjExtensions.MoveToCenter(tipsPanel);
        }

        /// <summary>
        /// Layout of barAddr is suspended while the address box is set up and is resumed before the
        /// bookmark icon and the search box are initialized.
        /// </summary>
        private void InitAddrControlEx()
        {
            barAddr.Style = (eDotNetBarStyle)(-1);
            barAddr.BackColor = Color.White;
            mAddrBox.TextBox.Font = this.Font;
            // The suggestion control starts at height 0 and is added to the form itself. It is
            // placed just below panelAddrSearch and brought to front so it can overlay the page
            // area.
            mAssoAddr = new EvneRa.Controls.AssoAddrEx();
            mAssoAddr.Height = 0;
            this.Controls.Add(mAssoAddr);
            barAddr.SuspendLayout();
            mAddrBox.WatermarkText = "示例浏览器：极速、纯净   输入网址或搜索";
            mAddrBox.textBoxItem.Tooltip = "双击可全选；回车打开此网址";
            mLeftButton.Visible = true;
            mRightButton.Visible = true;
            mAddrBox.TextBox.TextChanged += new EventHandler(mAddrBox_TextChanged);
            mAddrBox.TextBox.KeyUp += new KeyEventHandler(AddrTextUrl_AddrTextBoxKeyUp);
            mAddrBox.TextBox.MouseDoubleClick += new MouseEventHandler(OnAddrMouseDoubleClick);
            mAssoAddr.Top = panelAddrSearch.Top + panelAddrSearch.Height;
            mAssoAddr.BringToFront();
            mAssoAddr.Attach(mAddrBox.TextBox, null, panelAddrSearch);
            mAssoAddr.OnCellClicked += OnCellClicked;
            mLeftButton.Image = Properties.Resources.logo16;
            mLeftButton.Text = null;
            // The left button in the address box toggles a bookmark for the current page.
            mLeftButton.Click += new EventHandler(BookmarkButton_Click);
            mRightButton.Text = null;
            barAddr.ResumeLayout(true);
            SetBookmarkIconEx();
            InitTbiSearch();
        }

        private void OnCellClicked(EvneRa.Controls.LxButtonItem button)
        {
            // A hot word is escaped and appended to the selected engine's address, which is held
            // in btiSearchEngines.Tag, followed by a space. For example, "a b" becomes Tag +
            // "a%20b ".
            if (button.urlType == EvneRa.Controls.UrlType.HotWords)
            {
                string word = Uri.EscapeDataString(button.word);
                string searchUrl = btiSearchEngines.Tag?.ToString() + word + " ";
                this.AddNewBrowserTab(searchUrl);
                return;
            }
            string url = button.url;
            if (!url.StartsWith("www.") && !url.ToLower().StartsWith("http"))
            {
                url = "www." + url;
            }
            this.AddNewBrowserTab(url);
        }

        private void OnAddrMouseDoubleClick(object sender, MouseEventArgs e)
        {
            mAddrBox.TextBox.SelectAll();
        }

        /// <summary>
        /// Pressing Enter in the search box reaches btiSearch_Click through the KeyPress handler
        /// attached here.
        /// </summary>
        private void InitTbiSearch()
        {
            tbiSearch.barTextBox.Parent.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            tbiSearch.textBoxItem.WatermarkBehavior = eWatermarkBehavior.HideNonEmpty;
            tbiSearch.textBoxItem.WatermarkText = "输入搜索文字";
            tbiSearch.textBoxItem.WatermarkImage = Properties.Resources.search_inpage;
            tbiSearch.textBoxItem.KeyTips = "双击可全选；回车搜索";
            tbiSearch.TextBox.KeyPress += new KeyPressEventHandler(tbiSearch_KeyPress);
        }

        private void BookmarkButton_Click(object sender, EventArgs e)
        {
            BookMarkAddOrDelUrl();
        }

        /// <summary>
        /// The bar is rebuilt from stored bookmarks on every call. The static bookmark events are
        /// subscribed only when bindEvent is true; FormLoad passes true and UpdateBookmarkBar
        /// passes false, so each handler is attached once.
        /// </summary>
        private void InitBookmark(bool bindEvent = false)
        {
            barBookmark.SuspendLayout();
            entity.Bookmark.LoadBookmarkToBar(barBookmark, btiBookmarkMenu, new EventHandler(btiBM_Click), new MouseEventHandler(btiBm_MouseUp));
            ButtonItem btiClose = new ButtonItem() { FixedSize = new Size(barBookmark.Height, barBookmark.Height) };
            btiClose.Text = "关闭";
            btiClose.BeginGroup = true;
            btiClose.ItemAlignment = eItemAlignment.Far;
            barBookmark.ResumeLayout(true);
            barBookmark.Invalidate();
            if (bindEvent)
            {
                entity.Bookmark.UpdateBookmarkEvent += OnUpdateBookmarEvent;
                entity.Bookmark.DeleteBookmarkEvent += OnDeleteBookmarkEvent;
                entity.Bookmark.AddBookmarkEvent += OnAddBookmarkEvent;
            }
        }

        private void OnAddBookmarkEvent(long[] Ids)
        {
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

        /// <summary>
        /// Bookmark events may be raised on any thread. InvokeEx moves the full rebuild onto the UI
        /// thread, and all three event handlers ignore the ids they are given.
        /// </summary>
        private void UpdateBookmarkBar()
        {
            Helper.ControlExtensions.InvokeEx(this, new Action(() =>
            {
                InitBookmark(false);
            }));
        }

        private void BookMarkAddOrDelUrl()
        {
            // The removal branch refreshes the icon and returns before the sync call, so
            // BookmarkSync.SendBookmark runs only after an add.
            if (bm.IsExist(CurTab.CurURL))
            {
                bm.DeleteByUrl(CurTab.CurURL);
                SetBookmarkIcon();
                return;
            }
            string domain = FavIconHelper.GetDomainByUrl(CurTab.CurURL);
            entity.BookmarkEntity bookmark = new entity.BookmarkEntity();
            bookmark.IconID = entity.NaviStation.getIconID(domain);
            bookmark.Title = TabPages.SelectedTab.Text;
            bookmark.NetAddr = CurTab.CurURL;
            // The home-page flag is a case-insensitive prefix match of the current URL against
            // GlobalConfig.HomePage.
            bookmark.IsHomePage = CurTab.CurURL.ToLower().StartsWith(GlobalConfig.HomePage.ToLower());
            bookmark.IsFolder = false;
            // The entity's ID is set from the value that Add returns before a bar button is built
            // from it.
            bookmark.ID = bm.Add(bookmark);
            ButtonItem button = entity.Bookmark.GetButtonItemByEntity(bookmark);
            button.Click += new EventHandler(btiBM_Click);
            button.Image = FavIconHelper.GetFaviconFromDB(domain, 16, 16);
            button.Clone();
            SetBookmarkIcon();
            barBookmark.Refresh();
            SyncData.BookmarkSync.SendBookmark();
        }

        private void PopupUrlFileCallback(string result)
        {
            // The file is written only when CheckIfValid accepts the result, so a rejected result
            // keeps the existing popup file.
            if (result.CheckIfValid())
                FileHelper.WriteText(GlobalConfig.RemoteConfig.PopupFile, result);
        }

        private void InitTabPage()
        {
            TabPages.SuspendLayout();
            // Six tabs share the space left of btnSkin, after the plus button and an 80-pixel
            // margin. For example, (1000 - 40 - 80) / 6 = 146 using integer division.
            int width = (btnSkin.Location.X - btiPlus.Size.Width - 80) / 6;
            TAB_INIT_WIDTH = width;
            // The fixed size changes only when the difference is at least 10 pixels, which avoids
            // re-laying out the tab strip for small width changes.
            if (Math.Abs(TabPages.FixedTabSize.Width - width) >= 10)
            {
                TabPages.FixedTabSize = new Size(width, 0);
            }
            panelTab.Height = TabPages.Size.Height;
            TabPages.CloseButtonOnTabsAlwaysDisplayed = true;
            TabPages.CloseButtonOnTabsVisible = true;
            TabPages.ControlBox.MenuBox.Visible = true;
            TabPages.TabCloseButtonHot = Properties.Resources.CloseButtonHot;
            // With auto-close off, closing a tab is left to the OnTabItemClose handler attached
            // below.
            TabPages.AutoCloseTabs = false;
            TabPages.TabItemClose += OnTabItemClose;
            homeTab.CloseButtonVisible = false;
            TabPages.ResumeLayout(false);
        }

        private void InitPanelAddrSearch()
        {
            // The address bar, the find bar and their container panel all take the address bar's
            // preferred height, so they line up.
            barAddrUrl.Height = barAddrUrl.PreferredSize.Height;
            barFind.Height = barAddrUrl.Height;
            panelAddrSearch.Height = barAddrUrl.Height;
        }

        private void AddrTextUrl_AddrTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            // The two IsHotkey checks both test Return and differ only in their first modifier
            // flag. Empty or invalid text is ignored.
            if (MiscUtils.IsHotkey(e, Keys.Return, false, false, false) || MiscUtils.IsHotkey(e, Keys.Return, true, false, false))
            {
                string url = mAddrBox.TextBox.Text.Trim();
                if (!url.CheckIfValid())
                    return;
                url = URLUtils.PreHandleUrl(url);
                // The home tab and view-source: addresses always open in a new tab. Any other URL
                // replaces the page in the current tab.
                if ((object)TabPages.SelectedTab == (object)homeTab || url.StartsWith("view-source:"))
                {
                    this.AddNewBrowserTab(url);
                }
                else
                {
                    LoadUrl(url);
                }
                e.Handled = true;
                e.SuppressKeyPress = true;
                // Focus moves to the form so the address box stops editing after navigation.
                this.Focus();
            }
            if (MiscUtils.IsHotkey(e, Keys.C, true, false, false) && MiscUtils.IsFullySelected(mAddrBox.TextBox))
            {
                // When the whole box is selected, the C hotkey copies the main frame's URL, not
                // the box text. This means edited but unsubmitted text is not what lands on the
                // clipboard.
                Clipboard.SetText(CurBrowser.MainFrame.Url, TextDataFormat.UnicodeText);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        private void AssoAddr_OnCellClicked(string Url)
        {
            LoadUrl(Url);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // FormLoad is started from a background task, so it runs after this handler returns,
            // and InvokeEx marshals it back onto the UI thread.
            Task.Factory.StartNew(new Action(() =>
            {
                Helper.ControlExtensions.InvokeEx(this, new Action(FormLoad));
            }));
        }

        private void FormLoad()
        {
            this.Text = "示例浏览器(XP版)";
            this.SuspendLayout();
            ConfigureBrowser();
            GloballyInitBrowser();
            SetFormTitle(null);
            InitTabPage();
            InitPanelAddrSearch();
            InitAppIcon();
            InitAddrControlEx();
            InitSearchEngines();
            InitTooltips(this.Controls);
            InitHotkeys();
            btiLogin.RecalcSize();
            btiLogin.Text = GlobalConfig.IsLogin ? "已登录" : "登录";
            InitBookmark(true);
            SetCloseDevToolBtnVisibility();
            // This flag is set only after InitSearchEngines has run. Selecting the default engine
            // during startup therefore does not navigate, because btiOneEngine_Click checks it.
            isLoadFinish = true;
            ReadStyleFromFile(null);
            InitSkinMenu();
            InitBarParentHeight();
            this.ResumeLayout(true);
            CurWebBrowser.Focus();
            sliderPageZoom.RaiseClick();
            this.WindowState = FormWindowState.Maximized;
            SetFormInitSize(8);
            d2 = DateTime.Now;
            mPad = this.Padding;
            // A maximized window can sit above the screen top. For example, Top = -8 gives a top
            // padding of 6, so the content is not clipped.
            if (this.Top < 0)
            {
                mPad.Top = -this.Top - 2;
            }
            if (this.Padding.Top != mPad.Top)
            {
                this.Padding = mPad;
            }
            bInitFinished = true;
            barBookmark.Invalidate();
            OpenNotice();
            // Resize handling resumes only after the maximize and padding changes above are done.
            ContinueResizeEvent();
            // The outside message form routes later requests into OnReceivedOutSideMsg. Startup
            // arguments are then sent through the same path.
            frmMsg = new EvneRa.Forms.frmMsg(new Action<ActionMsg, string>(OnReceivedOutSideMsg));
            frmMsg.Show();
            if (args != null && args.Length != 0)
            {
                OnReceivedOutSideMsg(ActionMsg.OpenUrl, args[0]);
            }
            SplashForm.instance?.SetClose(1.9);
        }

        /// <summary>
        /// The notice opens only when its URL differs from the one last stored, after a 1000 ms
        /// delay, on the UI thread. The key is written only after the tab opens without an
        /// exception, so a failed attempt is retried on the next start.
        /// </summary>
        private void OpenNotice()
        {
            string noticeUrl = RemoteConfig.NoticeUrl;
            if (!Helper.StringExtensions.isEmpty(noticeUrl, false))
            {
                string lastNoticeUrl = GlobalConfig.ReadKey("LastNoticeUrl", "");
                if (noticeUrl != lastNoticeUrl)
                {
                    Helper.utils.RunOnceAfter(1000, new Action(() =>
                    {
                        Helper.ControlExtensions.InvokeEx(this, new Action(() =>
                        {
                            try
                            {
                                this.AddNewBrowserTab(RemoteConfig.NoticeUrl);
                                GlobalConfig.WriteKey("LastNoticeUrl", RemoteConfig.NoticeUrl, false);
                            }
                            catch (Exception)
                            {
                            }
                        }));
                    }), false);
                }
            }
        }

        /// <summary>
        /// GlobalConfig.RemoteConfig is read on every access, so a replaced config object is picked
        /// up.
        /// </summary>
        private PCActiveConfig RemoteConfig
        {
            get
            {
                return GlobalConfig.RemoteConfig;
            }
        }

        private void OnReceivedOutSideMsg(ActionMsg msg, string strMsg)
        {
            // lower is an empty string when strMsg is null, so the prefix tests that use it do not
            // throw.
            string lower = strMsg?.ToLower() ?? "";
            if (msg == ActionMsg.SetDefaultSavePath)
            {
                Helper.CommonSettings.DefaultSavePath = strMsg;
                return;
            }
            if (msg == ActionMsg.OpenUrl)
            {
                if (Helper.StringExtensions.isEmpty(strMsg, false) || lower.StartsWith("http") || lower.StartsWith("file://"))
                {
                    ShowNormal();
                    if (Helper.StringExtensions.NoEmpty(strMsg, false))
                    {
                        this.AddNewBrowserTab(strMsg);
                    }
                }
                else if (Helper.FileHelper.IsExistFile(lower) || Helper.FileHelper.IsExistFile(Helper.FileHelper.ToFullPath(lower)))
                {
                    ShowNormal();
                    string fullPath = Helper.FileHelper.ToFullPath(lower);
                    this.AddNewBrowserTab(fullPath);
                }
                else if (strMsg.Trim().StartsWith("["))
                {
                    string[] urls = Helper.JsonHelper.JsonStringToObj<string[]>(strMsg);
                    if (urls != null)
                    {
                        ShowNormal();
                        foreach (string url in urls)
                        {
                            if (url.ToLower().StartsWith("http"))
                            {
                                this.AddNewBrowserTab(url);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A minimized window is restored to maximized, not to normal size, before
        /// SwitchToThisWindow brings it to the foreground.
        /// </summary>
        private void ShowNormal()
        {
            Helper.ControlExtensions.InvokeEx(this, new Action(() =>
            {
                this.Show();
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                Helper.wApi.SwitchToThisWindow(this.Handle, false);
            }));
        }

        private void PauseResizeEvent()
        {
            this.Resize -= new EventHandler(MainForm_Resize);
        }

        private void ContinueResizeEvent()
        {
            this.Resize += new EventHandler(MainForm_Resize);
        }

        /// <summary>
        /// Each call increments the stored GlobalConfig.ToUserTimes counter by one.
        /// </summary>
        private void StartCount()
        {
            GlobalConfig.ToUserTimes++;
        }

        private void InitAppIcon()
        {
            homeTab.Icon = Properties.Resources.App16;
        }

        public Stream GetResourceStream(string filename, bool withNamespace = true)
        {
            try
            {
                // The name is "EvneRa.Resources." plus filename. A missing resource or any error
                // yields null.
                return assembly.GetManifestResourceStream("EvneRa.Resources." + filename);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The engine submenu is rebuilt from the stored engines. Each engine marked default sets
        /// GlobalConfig.SearchURL and is selected, so if several are marked default, the last one
        /// wins.
        /// </summary>
        private void InitSearchEngines()
        {
            btiSearchEngines.SuspendLayout = true;
            Image icon = null;
            tbiSearch.Text = "";
            btiSearchEngines.SubItems.Clear();
            List<object> engines = ((entity.SearchEngines)entity.SearchEngines.getInstanceSingle()).GetAll();
            if (engines != null)
            {
                foreach (entity.SearchEnginesEntity engine in engines)
                {
                    ButtonItem item = new ButtonItem();
                    item.Click += new EventHandler(btiOneEngine_Click);
                    item.Text = engine.title;
                    item.Tag = engine.netaddr;
                    icon = FavIconHelper.BytesToImage(engine.FavIcon, 16, 16);
                    item.Image = icon;
                    item.ButtonStyle = eButtonStyle.ImageAndText;
                    item.Name = item.Text;
                    btiSearchEngines.SubItems.Add(item);
                    if (engine.IsDefault)
                    {
                        GlobalConfig.SearchURL = engine.netaddr;
                        btiOneEngine_Click(item, null);
                    }
                }
                engines.Clear();
            }
            // The first engine is used as a fallback only when no engine is selected yet. The Tag
            // is not cleared above, so on a repeat call a previously chosen engine prevents this
            // fallback.
            if (string.IsNullOrEmpty(btiSearchEngines.Tag?.ToString() ?? "") && btiSearchEngines.SubItems.Count > 0)
            {
                btiOneEngine_Click(btiSearchEngines.SubItems[0], null);
            }
            btiSearchEngines.SuspendLayout = false;
        }

        private void btiOneEngine_Click(object sender, EventArgs e)
        {
            // item.Tag is expected to be non-null, because ToString is called on it directly.
            ButtonItem item = (ButtonItem)sender;
            if (!string.IsNullOrEmpty(item.Tag.ToString()))
            {
                btiSearchEngines.Image = item.Image;
                btiSearchEngines.Tag = item.Tag;
                btiSearchEngines.Text = item.Text;
                btiSearchEngines.Tooltip = item.Text;
                // After startup, choosing an engine also loads that engine's address in the
                // current tab.
                if (isLoadFinish)
                {
                    btiSearchSelect_Click(item, e);
                }
            }
        }

        private void btiSearchSelect_Click(object sender, EventArgs e)
        {
            string url = ((ButtonItem)sender).Tag.ToString();
            if (!string.IsNullOrEmpty(url))
            {
                LoadUrl(url);
            }
        }

        /// <summary>
        /// The escaped text is appended to the selected engine's address with a trailing space.
        /// Empty text opens the engine address plus a space in a new tab.
        /// </summary>
        private void btiSearch_Click(object sender, EventArgs e)
        {
            string text = tbiSearch.TextBox.Text;
            text = Uri.EscapeDataString(text);
            string searchUrl = btiSearchEngines.Tag?.ToString() + text + " ";
            this.AddNewBrowserTab(searchUrl);
        }

        private void tbiSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btiSearch_Click(sender, null);
            }
        }

        /// <summary>
        /// This handles key events that carry KeyEventArgs, using Keys.Return in place of the '\r'
        /// character.
        /// </summary>
        private void tbiSearch_KeyPress(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btiSearch_Click(sender, null);
            }
        }
    }
}
