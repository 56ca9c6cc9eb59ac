/*
 * Holds the main browser form's state and the code that lets the user change its look: the overall
 * color scheme, a color tint, the tab style, the tab colors and the tab strip background. Two
 * things drive these changes. One is the skin menu built under btnSkin. The other is a SkinControl
 * panel placed in a tab that shows Constants.SkinURL. Both send their events to the same
 * SkinControl_* and color-picker handlers. Each handler changes styleManager or TabPages and then
 * calls SaveStyleToFile, which writes a JSON snapshot to styleManagerFile. ReadStyleFromFile
 * applies such a snapshot back, and ReadStyleFromMemory builds one from the live state without
 * touching any file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using FerretBrowser.Common;
using FerretBrowser.Controls;
using FerretBrowser.Forms;
using FerretBrowser.Handlers;
using FerretBrowser.LxAccount;
using FerretBrowser.LxBookmark;
using FerretBrowser.LxSettings;
using Helper;
using lxApp.Bean;
using MainForm = FerretBrowser.MainForm;
using Timer = System.Threading.Timer;

namespace FerretBrowser
{
    internal partial class MainForm : DevComponents.DotNetBar.Controls.TabParentForm, IHostCallBack
    {
        private string[] args;

        private frmMsg frmMsg;

        private bool isLoadFinish;
        private SuperTabItem newStrip;
        public HostHandler host;
        private const int TAB_ICON_WIDTH = 12;
        private const int TAB_ICON_HEIGHT = 12;
        private DownLoadControlEx mDownLoadControl;
        private SuperTabItem downloadTab;
        private SuperTabItem skinTab;
        private AssoAddrEx mAssoAddr;

        public LxAccount.Account account;

        public JsBookmarks bookmarks;

        public JsHistory jsHistory;
        public JsSettings jsSetting;
        public Metrics metricsPrivate;

        private string currentFullURL;
        private string currentCleanURL;
        private string currentTitle;

        public BookmarkManager bookmarkManagerPrivate;
        private BrowserSettings mBrowserSettings;
        public static MainForm Instance;
        private DownloadHandler dHandler;
        private ContextMenuHandler mHandler;
        private LifeSpanHandler lHandler;
        private KeyboardHandler kHandler;
        private RequestHandler rHandler;

        private DisplayHandler mDisplayHandler;
        private LoadHandler loadHandler;
        private FindHandler findHandler;

        private IWebBrowser delayBrowser;

        private bool mIsFullscreenMode;
        private string mFerretBrowserScript;

        /// <summary>
        /// The last committed tint. It is recorded when the skin menu is built and when a color
        /// pick is committed. A preview does not touch it, so during a preview it can differ from
        /// styleManager.ManagerColorTint.
        /// </summary>
        private Color? mManagerColorTint;
        /// <summary>
        /// Becomes true when a ColorPreview changes the live tint and false again when a color is
        /// committed. Previews are never saved.
        /// </summary>
        private bool isPreviewColor;
        private SkinControl mSkinControl;

        private PanelHeight panelHeight;

        private DateTime d1;
        private DateTime d2;
        private bool bInitFinished;

        public Dictionary<int, DownloadItem> downloads = new Dictionary<int, DownloadItem>();
        public Dictionary<int, string> downloadNames = new Dictionary<int, string>();
        public List<int> downloadCancelRequests = new List<int>();
        private bool searchOpen;

        private int nMaxId;
        private int identifier;
        private string saveAsInitDir;
        private object mCurMenuItem;
        private bool isFormClosing;
        private bool isTabItemDoubleClick;
        private bool isMouseDown;
        private Point FormLocation;
        private Point mouseOffset;
        private bool mTabMoving;
        private int barToolsWidth;

        private double mPercentage;
        private int nBrowserCount;
        private Assembly assembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// The favicon size is the same 12×12 as the tab icon size.
        /// </summary>
        private const int FavIconWidth = TAB_ICON_WIDTH;
        private const int FavIconHeight = TAB_ICON_HEIGHT;

        private IContainer components;
        private SuperTabStrip TabPages;
        private LxSuperTabItem homeTab;
        private ButtonItem btiPlus;
        private ContextMenuStrip menuStripTab;
        private ToolStripMenuItem menuCloseTab;
        private ToolStripMenuItem menuCloseOtherTabs;
        private Bar PanelStatus;
        private Panel panel1;
        private Bar barAddrUrl;
        private ButtonItem btiBack;
        private ButtonItem btiForward;
        private ButtonItem btiRefresh;
        private ButtonItem btiHome;
        private ButtonItem btiBookmark;
        private AddrTextBoxEx addrTextUrl;
        private ButtonItem btiPhotos;
        private ButtonItem btiExcel;
        private ButtonItem btiDownload;
        private ButtonItem btiCutScreen;
        private ButtonItem btiHistory;
        private ButtonItem btiAppCenter;
        private ButtonItem btiMenu;
        private ControlContainerItem tbiNetAddrContainer;
        private ControlContainerItem barFindContainer;
        private Panel panelAddrSearch;
        private Bar barFind;
        private LxTextBox tbiSearch;
        private ButtonItem btiSearchEngines;
        private ButtonItem buttonItem3;
        private ButtonItem buttonItem4;
        private ControlContainerItem tbiSearchContainer;
        private ControlContainerItem tbiSearchBoxContainer;
        private ButtonItem btiStop;
        private Label labelTop;
        private Control panelAllPages;
        private Panel panelBookmark;
        private ControlContainerItem mPositionContainer;
        private ControlContainerItem mSkinContainer;
        private ControlContainerItem mMinContainer;
        private ControlContainerItem mMaxContainer;
        private ControlContainerItem mNormalContainer;
        private ControlContainerItem mCloseContainer;
        private ButtonX btnPosition;
        private ButtonX btnSkin;
        private ButtonX btnMin;
        private ButtonX btnMax;
        private ButtonX btnNormal;
        private ButtonX btnClose;
        private Bar barBookmark;
        private Bar barLogin;
        private Bar barDevelopTool;
        private Bar barPopBookmark;
        private ButtonItem btiBookmarkMenu;
        private ContextMenuBar contextMenuBarBookMark;
        private ButtonItem menuBookMark;
        private ButtonItem btiMN_OpenNewTab;
        private ButtonItem btiMN_OpenNewWin;
        private ButtonItem btiMN_CopyUrl;
        private ButtonItem btiMN_Edit;
        private ButtonItem btiMN_NewFolder;
        private ButtonItem btiMN_Delete;
        private ButtonItem btiMN_BookMarkIsShow;
        private ButtonItem btiMN_ZhengLi;
        private ButtonItem btiMN_LoginIsShow;
        private ButtonItem menuLogin;
        private ButtonItem login_NewFolder;
        private ButtonItem login_ShowBookmarkBar;
        private ButtonItem login_ZhengLi;
        private ButtonItem login_ShowLoginBtn;
        private ButtonItem menuBookMarkPopUp;
        private ButtonItem btiBM_AddBookMark;
        private ButtonItem btiBM_EditBookMark;
        private ButtonItem menuFolder;
        private ButtonItem folder_Rename;
        private ButtonItem folder_Delete;
        private ButtonItem folder_ShowBookmarkBar;
        private ButtonItem folder_ZhengLi;
        private ButtonItem folder_ShowLoginBtn;
        private LabelItem labelZhanWei;
        private WebBrowser webBrowserIe;
        private ButtonX btnCloseDT;
        private ButtonItem buttonItem1;
        private ButtonItem btiLogin;
        private ButtonItem btiDevTools;
        private LabelItem lblState;
        private Bar PageSearchBar;
        private TextBoxItem textSearch;
        private ButtonItem BtiNextSearch;
        private ButtonItem BtiPrevSearch;
        private ButtonItem BtiCloseSearch;
        private LabelItem labelItem1;
        private SliderItem sliderPageZoom;
        private BalloonTip balloonTip;
        private TipsPanel tipsPanel;
        private LabelItem lblAd;
        private Panel panelTab;
        private Bar barAddr;
        private Bar barSearch;
        private ButtonItem mLeftButton;
        private ButtonItem mButton_SelectAll;
        private ButtonItem mButton_Copy;
        private ButtonItem mButton_Paste;
        private ButtonItem mRightButton;
        private LxTextBox mAddrBox;
        private ControlContainerItem mAddrBoxControlContainerItem;
        public StyleManager styleManager;
        private BalloonTip balloonTip1;
        private Label lblDownAnimation;
        private ButtonItem btnMailbox;

        #region 判断网址是否chrome下载网址

        /// <summary>
        /// 判断网址是否chrome下载网址
        /// </summary>
        private bool isChromeDownload(string url)
        {
            // Any exception gives false. This includes a null url, because ToLower then throws.
            try
            {
                if (GlobalConfig.RemoteConfig.ChromeDownLoadList != null)
                {
                    // The lock is held on the list instance for the whole scan. It only keeps out
                    // code that locks that same object.
                    lock (GlobalConfig.RemoteConfig.ChromeDownLoadList)
                    {
                        string value = url.ToLower();
                        foreach (string suffix in GlobalConfig.RemoteConfig.ChromeDownLoadList)
                        {
                            if (value.Contains(suffix))
                                return true;
                        }
                    }
                }
            }
            catch (Exception) { }
            return false;
        }

        #endregion
        
        /// <summary>
        /// 刷新皮肤菜单
        /// </summary>
        private void InitSkinMenu()
        {
            // The default style only adds "(默认)" to that item's text. It does not decide which
            // item is checked.
            var defaultStyle = "Office2007Blue";
            var style = styleManager.ManagerStyle.ToString() ?? "";
            // Clearing first lets the method be called again to rebuild the menu. Without it the
            // style items, the picker and the tab-style dropdown would be added a second time.
            btnSkin.SubItems.Clear();
            string[] styles = Enum.GetNames(typeof(eStyle));
            foreach (var name in styles)
            {
                var toolTip = "皮肤:" + name;
                // The item's Name is the raw enum name, and _item_Click parses Name back into
                // eStyle. So Name must never carry the "(默认)" suffix, which only goes on Text.
                var checkItem = new CheckBoxItem(name, toolTip);
                checkItem.CheckBoxStyle = eCheckBoxStyle.RadioButton;
                checkItem.Text = name == defaultStyle ? checkItem.Text + "(默认)" : checkItem.Text;
                checkItem.Checked = name == style;
                btnSkin.SubItems.Add(checkItem);
                checkItem.Click += _item_Click;
            }

            // A disabled item with a dashed caption serves as the visual separator.
            var splitter = new ButtonItem("nameSplit", "-----------------");
            splitter.Enabled = false;
            btnSkin.SubItems.Add(splitter);

            // The menu's color picker uses the same preview and commit handlers as the SkinControl
            // panel, so both paths behave the same.
            var criteria = new ColorPickerDropDown("colorPickerCustomScheme", "皮肤颜色定制...");
            btnSkin.SubItems.Add(criteria);
            criteria.ColorPreview += colorPickerCustomScheme_ColorPreview;
            criteria.SelectedColorChanged += colorPickerCustomScheme_SelectedColorChanged;
            criteria.ExpandChange += ColorPickerCustomScheme_ExpandChange;
            mManagerColorTint = styleManager.ManagerColorTint;

            // The tab-style dropdown is appended last, after the color picker.
            AddCustomTabStyle();
        }

        #region 自定义UI样式（皮肤和标签样式）

        /// <summary>
        /// Re-syncs the check marks every time the menu opens, because the style may have been
        /// changed from the SkinControl panel since the menu was built. The `as` cast skips the
        /// separator, the picker and the dropdown. The checked item is shown in blue.
        /// </summary>
        private void btnSkin_PopupOpen(object sender, EventArgs e)
        {
            var style = styleManager.ManagerStyle;
            var name = style.ToString() ?? "";
            foreach (var btn in btnSkin.SubItems)
            {
                var item = btn as CheckBoxItem;
                if (item != null)
                {
                    item.Checked = item.Name == name;
                    item.TextColor = item.Checked ? Color.Blue : Color.Black;
                }
            }
        }

        /// <summary>
        /// Does the same for the tab-style submenu. The sender is the dropdown ButtonItem itself,
        /// and its children are compared against the current TabPages.TabStyle.
        /// </summary>
        private void ItemCustomTabStyle_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var btn1 = (ButtonItem)(sender);
            var name1 = TabPages.TabStyle.ToString() ?? "";
            foreach (var btn in btn1.SubItems)
            {
                var item = btn as CheckBoxItem;
                if (item != null)
                {
                    item.Checked = item.Name == name1;
                    item.TextColor = item.Checked ? Color.Blue : Color.Black;
                }
            }
        }

        /// <summary>
        /// Builds the "标签样式定制..." submenu, with one radio item for each eSuperTabStyle name. Name
        /// and Tag hold the raw enum name, and Text is the tooltip string. For example, the default
        /// item reads "样式:Office2007(默认)".
        /// </summary>
        private void AddCustomTabStyle()
        {
            var defaultStyle = "Office2007";
            var style = TabPages.TabStyle.ToString() ?? "";
            var dropdown = new ButtonItem("CustomTabStyle", "标签样式定制...");
            btnSkin.SubItems.Add(dropdown);
            dropdown.PopupOpen += ItemCustomTabStyle_PopupOpen;
            string[] styles = Enum.GetNames(typeof(eSuperTabStyle));
            foreach (var name in styles)
            {
                var toolTip = "样式:" + name;
                var checkItem = new CheckBoxItem(name, toolTip);
                checkItem.CheckBoxStyle = eCheckBoxStyle.RadioButton;
                checkItem.Tag = name;
                checkItem.Checked = name == style;
                // These items react to CheckedChanged, not to Click. The handler reads
                // e.NewChecked rather than the sender.
                checkItem.CheckedChanged += TabStyle_CheckedChanged;
                checkItem.Text = name == defaultStyle ? toolTip + "(默认)" : toolTip;
                dropdown.SubItems.Add(checkItem);
            }
        }

        /// <summary>
        /// e.NewChecked is the item that just became checked in the radio group. Goes through the
        /// same handler as the skin tab so that a menu choice is saved too.
        /// </summary>
        private void TabStyle_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            var name = e.NewChecked.Name;
            // Enum.Parse throws on a name that is not an eSuperTabStyle member. The names here
            // come from Enum.GetNames, so they match.
            var style = (eSuperTabStyle)Enum.Parse(typeof(eSuperTabStyle), name);
            SkinControl_TabStyleChanged(style);
        }

        private void ColorPickerCustomScheme_ExpandChange(object sender, EventArgs e)
        {
        }

        private void colorPickerCustomScheme_SelectedColorChanged(object sender, EventArgs e)
        {
            // Commits a color. It sets the live tint and the recorded tint to the same value, ends
            // preview mode, and saves the result to the default style file.
            var criteria = sender as ColorPickerDropDown;
            styleManager.ManagerColorTint = criteria.SelectedColor;
            mManagerColorTint = criteria.SelectedColor;
            isPreviewColor = false;
            SaveStyleToFile();
        }

        private void colorPickerCustomScheme_ColorPreview(object sender, ColorPreviewEventArgs e)
        {
            // A preview only changes the live tint. Nothing is saved, so the file keeps the last
            // committed tint until SelectedColorChanged fires.
            styleManager.ManagerColorTint = e.Color;
            isPreviewColor = true;
        }

        private void _item_Click(object sender, EventArgs e)
        {
            var item2 = sender as CheckBoxItem;
            // The item's Name, not its Text, is parsed. Text may carry the "(默认)" suffix.
            var style2 = (eStyle)Enum.Parse(typeof(eStyle), item2.Name);
            SkinControl_ManagerStyleChanged(style2);
        }

        /// <summary>
        /// Reuses the existing skin tab only while its browser still shows Constants.SkinURL. If
        /// the user has navigated that tab elsewhere, a new tab is opened and skinTab is pointed at
        /// it. The old tab is left alone.
        /// </summary>
        private void OpenSkinTab()
        {
            ChromiumWebBrowser browser = GetWebBrowserBySuperTab(skinTab);
            if (skinTab != null && browser != null && browser.Address == Constants.SkinURL)
            {
                this.InvokeEx(() =>
                {
                    // Layout is suspended while the tab is selected and the panel is inserted, so
                    // TabPages lays out once when it resumes.
                    TabPages.SuspendLayout();
                    TabPages.SelectedTab = skinTab;
                    AddSkinControlIfNotExist(skinTab.AttachedControl);
                    TabPages.ResumeLayout(true);
                });
            }

            else
            {
                this.InvokeEx(() =>
                {
                    var temp = AddNewBrowserTab(Constants.SkinURL);
                    skinTab = GetSuperTabItem(temp);
                    AddSkinControlIfNotExist(skinTab.AttachedControl);
                });
            }
        }

        #endregion skin

        /// <summary>
        /// DoubleBuffered is a protected property of Control, so it can only be set from outside
        /// through reflection with NonPublic | Instance.
        /// </summary>
        public static void SetDouble(Control cc)
        {
            PropertyInfo dbScPropInfo = cc.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            dbScPropInfo.SetValue(cc, true, null);
        }

        /// <summary>
        /// Does anything only when the tab's attached control is a SplitContainerEx. The panel is
        /// looked up by the Name "SkinControl", so calling this again for the same tab does not add
        /// a second panel.
        /// </summary>
        private void AddSkinControlIfNotExist(Control panel)
        {
            if (panel is SplitContainerEx split)
            {
                var control = (SkinControl)split.Panel1.Controls["SkinControl"];
                if (control == null)
                {
                    // The panel starts from ReadStyleFromMemory, which is a snapshot of the
                    // current live styles, not of the file.
                    control = new SkinControl(ReadStyleFromMemory()) { Name = "SkinControl", Dock = DockStyle.Fill };
                    split.Panel1.Controls.Add(control);
                    // BringToFront puts the docked panel on top of whatever else is in Panel1.
                    control.BringToFront();
                    control.ColorPreview += colorPickerCustomScheme_ColorPreview;
                    control.SelectedColorChanged += colorPickerCustomScheme_SelectedColorChanged;
                    control.ExpandChange += ColorPickerCustomScheme_ExpandChange;
                    control.ManagerStyleChanged += SkinControl_ManagerStyleChanged;
                    control.TabColorChanged += SkinControl_TabColorChanged;
                    control.TabStyleChanged += SkinControl_TabStyleChanged;
                    control.TabBgColorChanged += SkinControl_TabBgColorChanged;
                    control.ResetTabStripColor += SkinControl_ResetTabStripColor;
                    control.RestoreDefault += SkinControl_RestoreDefault;
                    control.SaveSkin += SkinControl_SaveSkin;
                    control.LoadSkin += SkinControl_LoadSkin;
                    // mSkinControl tracks the most recently created panel. SkinControl_LoadSkin
                    // checks IsDisposed before using it, because that tab may have been closed.
                    mSkinControl = control;
                }
            }
        }

        /// <summary>
        /// ReadStyleFromFile applies the chosen skin to the live UI straight away. Only if it
        /// returns a model is the file copied over styleManagerFile, which makes it the persisted
        /// skin, and the open panel refreshed. A cancelled dialog or unusable text changes nothing.
        /// </summary>
        private void SkinControl_LoadSkin()
        {
            TabPages.SuspendLayout();
            var savePath = FileHelper.GetPathByOpenFileDialog("皮肤文件|*.skin");
            if (StringExtensions.CheckIfValid(savePath))
            {
                var model = ReadStyleFromFile(savePath);
                if (model != null)
                {
                    FileHelper.Copy(savePath, styleManagerFile);
                    if (mSkinControl != null && !mSkinControl.IsDisposed)
                    {
                        mSkinControl.LoadStyleManager(model);
                    }
                }
            }

            TabPages.ResumeLayout(true);
        }

        private void SkinControl_SaveSkin()
        {
            // The default file name comes from the culture's short date, with "/" replaced because
            // it is not allowed in a file name.
            var filename = DateTime.Now.ToShortDateString().Replace("/", "-") + ".skin";
            var savePath = FileHelper.GetPathBySaveFileDialog("皮肤文件|*.skin", null, filename);
            if (StringExtensions.CheckIfValid(savePath))
            {
                SaveStyleToFile(savePath);
            }

            TabPages.Invalidate();
        }

        /// <summary>
        /// Resets in this order: the strip colors (that call saves once), the tab style, every
        /// tab's color, an empty color table, and the scheme and tint. The last SaveStyleToFile
        /// then writes the full set of defaults.
        /// </summary>
        private void SkinControl_RestoreDefault()
        {
            SkinControl_ResetTabStripColor();
            TabPages.TabStyle = eSuperTabStyle.Office2007;
            foreach (SuperTabItem item in TabPages.Tabs.OfType<SuperTabItem>())
            {
                if (item != null)
                {
                    item.PredefinedColor = eTabItemColor.Default;
                }
            }

            // The color table is replaced only when one exists. A null TabStripColor stays null.
            if (TabPages.TabStripColor != null)
                TabPages.TabStripColor = new SuperTabColorTable();

            styleManager.ManagerStyle = eStyle.Office2007Blue;
            // default(Color) is Color.Empty. SaveStyleToFile stores it as is, so the tint is
            // cleared in the file as well.
            styleManager.ManagerColorTint = default;
            SaveStyleToFile();
        }

        private void SkinControl_ResetTabStripColor()
        {
            // The empty catch lets EndUpdate still run after an exception, so the strip is not
            // left suspended.
            TabPages.BeginUpdate();
            try
            {
                if (TabPages.TabStripColor != null)
                    TabPages.ResetTabStripColor();
            }
            catch (Exception) { }

            TabPages.EndUpdate();
            SaveStyleToFile();
        }


        private void SkinControl_TabBgColorChanged(Color startColor, Color endColor, int gradient = 90)
        {
            TabPages.BeginUpdate();
            try
            {
                // Any existing custom colors are reset first, so the table that is reused or
                // created afterwards carries only the new Background gradient. The default angle
                // of 90 gives a vertical gradient.
                if (TabPages.TabStripColor != null)
                    TabPages.ResetTabStripColor();
                var superTabColorTable =
                    TabPages.TabStripColor != null ? TabPages.TabStripColor : new SuperTabColorTable();

                superTabColorTable.Background =
                    new SuperTabLinearGradientColorTable(startColor, endColor, gradient);
                TabPages.TabStripColor = superTabColorTable;
            }
            catch (Exception) { }

            TabPages.EndUpdate();
            SaveStyleToFile();
        }

        private void SkinControl_TabStyleChanged(eSuperTabStyle style)
        {
            TabPages.TabStyle = style;
            SaveStyleToFile();
        }

        private void SkinControl_TabColorChanged(eTabItemColor color)
        {
            TabPages.BeginUpdate();
            foreach (SuperTabItem item in TabPages.Tabs.OfType<SuperTabItem>())
            {
                if (item != null)
                {
                    // Only the tabs open now are recolored. ResetTabColor runs before
                    // PredefinedColor is set, so custom per-tab colors don't override the
                    // predefined color.
                    item.ResetTabColor();
                    item.PredefinedColor = color;
                }
            }

            TabPages.EndUpdate();
            SaveStyleToFile();
        }

        private void SkinControl_ManagerStyleChanged(eStyle style)
        {
            styleManager.ManagerStyle = style;
            SaveStyleToFile();
        }

        /// <summary>
        /// Replaces the lxStyleManager field with a new snapshot of the live styles, serializes it
        /// to JSON and writes it to skinFile, or to styleManagerFile when skinFile is null. Almost
        /// every style handler here ends with this call, so the file follows each change.
        /// </summary>
        private void SaveStyleToFile(string skinFile = null)
        {
            lxStyleManager = new LxStyleManager();
            lxStyleManager.ManagerStyle = styleManager.ManagerStyle;
            lxStyleManager.ManagerColorTint = styleManager.ManagerColorTint;
            lxStyleManager.TabStyle = TabPages.TabStyle;
            lxStyleManager.TabStripColor = TabPages.TabStripColor;

            var background = TabPages.TabStripColor?.Background;
            // When there is no strip color table or no background, both colors fall back to
            // Color.Empty and the angle to 90. ReadStyleFromFile treats two empty colors as "no
            // custom background".
            lxStyleManager.TabBgStartColor = background?.Colors?[0] ?? default;
            lxStyleManager.TabBgEndColor = background?.Colors?[1] ?? default;
            lxStyleManager.GradientAngle = background?.GradientAngle ?? 90;

            // Only homeTab's color is stored as the tab color. SkinControl_TabColorChanged gives
            // every open tab the same color, so one tab stands for all.
            lxStyleManager.TabPredefinedColor = homeTab.PredefinedColor;
            var json = JsonHelper.ObjToJsonString(lxStyleManager);
            FileHelper.WriteText(skinFile ?? styleManagerFile, json);
        }

        private LxStyleManager ReadStyleFromFile(string skinFile = null)
        {
            var json = FileHelper.FileToString(skinFile ?? styleManagerFile);
            // When the text fails the check nothing is applied. For the settings file the
            // lxStyleManager field is returned as it already was, which may be non-null; for a
            // chosen skin file null is returned.
            if (StringExtensions.CheckIfValid(json))
            {
                // The parsed result replaces the field. If it parses to null, null is returned and
                // nothing is applied.
                lxStyleManager = Helper.JsJsonHelper.JSONToObject<LxStyleManager>(json);
                if (lxStyleManager == null)
                    return null;
                styleManager.ManagerColorTint = lxStyleManager.ManagerColorTint;
                styleManager.ManagerStyle = lxStyleManager.ManagerStyle;
                TabPages.TabStyle = lxStyleManager.TabStyle;
                // The background is applied only when at least one color is not Color.Empty. A
                // snapshot saved without a custom background leaves the current strip background
                // untouched.
                if (lxStyleManager.TabBgStartColor != default || lxStyleManager.TabBgEndColor != default)
                    TabPages.TabStripColor.Background = new SuperTabLinearGradientColorTable(
                        lxStyleManager.TabBgStartColor,
                        lxStyleManager.TabBgEndColor, lxStyleManager.GradientAngle);

                // A saved Default tab color is skipped, so the tabs keep their current colors
                // rather than being reset.
                if (lxStyleManager.TabPredefinedColor != eTabItemColor.Default)
                {
                    foreach (SuperTabItem tab in TabPages.Tabs.OfType<SuperTabItem>())
                    {
                        if (tab != null)
                        {
                            tab.PredefinedColor = lxStyleManager.TabPredefinedColor;
                        }
                    }
                }

                // Missing parts are filled from the live objects, so callers such as
                // SkinControl.LoadStyleManager get a color table and a style manager reference
                // when the JSON gave none.
                if (lxStyleManager.TabStripColor == null)
                    lxStyleManager.TabStripColor = TabPages.TabStripColor;
                if (lxStyleManager.styleManager == null)
                    lxStyleManager.styleManager = styleManager;
            }
            else if (skinFile != null)
                return null;

            return lxStyleManager;
        }

        /// <summary>
        /// Builds the same fields that SaveStyleToFile writes, plus the live styleManager
        /// reference, without any file I/O. It also replaces the lxStyleManager field.
        /// </summary>
        private LxStyleManager ReadStyleFromMemory()
        {
            lxStyleManager = new LxStyleManager()
            {
                ManagerColorTint = styleManager.ManagerColorTint,
                ManagerStyle = styleManager.ManagerStyle,
                TabStyle = TabPages.TabStyle,
                TabStripColor = TabPages.TabStripColor,
                styleManager = styleManager,
                TabPredefinedColor = homeTab.PredefinedColor
            };

            var background = TabPages.TabStripColor?.Background;
            lxStyleManager.TabBgStartColor = background?.Colors?[0] ?? default;
            lxStyleManager.TabBgEndColor = background?.Colors?[1] ?? default;
            lxStyleManager.GradientAngle = background?.GradientAngle ?? 90;
            return lxStyleManager;
        }

        /// <summary>
        /// Sizes the form to scale tenths of the screen that holds it and centres it, using integer
        /// math. For example, a 1920×1080 screen with scale 8 gives 1536×864 at Left 192, Top 108.
        /// The default of 10 fills the screen at 0,0.
        /// </summary>
        private void SetFormInitSize(int scale = 10)
        {
            var screen = Screen.FromControl(this);
            var with = screen.Bounds.Width;
            var height = screen.Bounds.Height;
            var width = with * scale / 10;
            var tall = height * scale / 10;
            Size = new System.Drawing.Size(width, tall);
            Left = (with - width) / 2;
            Top = (height - tall) / 2;
        }
    }
}
