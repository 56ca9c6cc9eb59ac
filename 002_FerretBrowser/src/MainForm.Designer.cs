namespace FerretBrowser
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStripTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuCloseTab = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCloseOtherTabs = new System.Windows.Forms.ToolStripMenuItem();
            this.mPositionContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnPosition = new DevComponents.DotNetBar.ButtonX();
            this.panelAllPages = new System.Windows.Forms.Control();
            this.PageSearchBar = new DevComponents.DotNetBar.Bar();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.textSearch = new DevComponents.DotNetBar.TextBoxItem();
            this.BtiNextSearch = new DevComponents.DotNetBar.ButtonItem();
            this.BtiPrevSearch = new DevComponents.DotNetBar.ButtonItem();
            this.BtiCloseSearch = new DevComponents.DotNetBar.ButtonItem();
            this.btnCloseDT = new DevComponents.DotNetBar.ButtonX();
            this.tipsPanel = new FerretBrowser.Controls.TipsPanel();
            this.webBrowserIe = new System.Windows.Forms.WebBrowser();
            this.panelBookmark = new System.Windows.Forms.Panel();
            this.contextMenuBarBookMark = new DevComponents.DotNetBar.ContextMenuBar();
            this.menuBookMark = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_OpenNewTab = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_OpenNewWin = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_CopyUrl = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_Edit = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_NewFolder = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_Delete = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_BookMarkIsShow = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_ZhengLi = new DevComponents.DotNetBar.ButtonItem();
            this.btiMN_LoginIsShow = new DevComponents.DotNetBar.ButtonItem();
            this.menuLogin = new DevComponents.DotNetBar.ButtonItem();
            this.login_NewFolder = new DevComponents.DotNetBar.ButtonItem();
            this.login_ShowBookmarkBar = new DevComponents.DotNetBar.ButtonItem();
            this.login_ZhengLi = new DevComponents.DotNetBar.ButtonItem();
            this.login_ShowLoginBtn = new DevComponents.DotNetBar.ButtonItem();
            this.menuBookMarkPopUp = new DevComponents.DotNetBar.ButtonItem();
            this.btiBM_AddBookMark = new DevComponents.DotNetBar.ButtonItem();
            this.btiBM_EditBookMark = new DevComponents.DotNetBar.ButtonItem();
            this.menuFolder = new DevComponents.DotNetBar.ButtonItem();
            this.folder_Rename = new DevComponents.DotNetBar.ButtonItem();
            this.folder_Delete = new DevComponents.DotNetBar.ButtonItem();
            this.folder_ShowBookmarkBar = new DevComponents.DotNetBar.ButtonItem();
            this.folder_ZhengLi = new DevComponents.DotNetBar.ButtonItem();
            this.folder_ShowLoginBtn = new DevComponents.DotNetBar.ButtonItem();
            this.barBookmark = new DevComponents.DotNetBar.Bar();
            this.labelZhanWei = new DevComponents.DotNetBar.LabelItem();
            this.barDevelopTool = new DevComponents.DotNetBar.Bar();
            this.btiDevTools = new DevComponents.DotNetBar.ButtonItem();
            this.barPopBookmark = new DevComponents.DotNetBar.Bar();
            this.btiBookmarkMenu = new DevComponents.DotNetBar.ButtonItem();
            this.barLogin = new DevComponents.DotNetBar.Bar();
            this.btiLogin = new DevComponents.DotNetBar.ButtonItem();
            this.btnMailbox = new DevComponents.DotNetBar.ButtonItem();
            this.panelAddrSearch = new System.Windows.Forms.Panel();
            this.barAddrUrl = new DevComponents.DotNetBar.Bar();
            this.barAddr = new DevComponents.DotNetBar.Bar();
            this.mAddrBox = new FerretBrowser.Controls.LxTextBox();
            this.mLeftButton = new DevComponents.DotNetBar.ButtonItem();
            this.mAddrBoxControlContainerItem = new DevComponents.DotNetBar.ControlContainerItem();
            this.mButton_SelectAll = new DevComponents.DotNetBar.ButtonItem();
            this.mButton_Copy = new DevComponents.DotNetBar.ButtonItem();
            this.mButton_Paste = new DevComponents.DotNetBar.ButtonItem();
            this.mRightButton = new DevComponents.DotNetBar.ButtonItem();
            this.barFind = new DevComponents.DotNetBar.Bar();
            this.barSearch = new DevComponents.DotNetBar.Bar();
            this.tbiSearch = new FerretBrowser.Controls.LxTextBox();
            this.tbiSearchBoxContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btiPhotos = new DevComponents.DotNetBar.ButtonItem();
            this.btiExcel = new DevComponents.DotNetBar.ButtonItem();
            this.btiDownload = new DevComponents.DotNetBar.ButtonItem();
            this.btiCutScreen = new DevComponents.DotNetBar.ButtonItem();
            this.btiHistory = new DevComponents.DotNetBar.ButtonItem();
            this.btiAppCenter = new DevComponents.DotNetBar.ButtonItem();
            this.btiMenu = new DevComponents.DotNetBar.ButtonItem();
            this.btiSearchEngines = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.tbiSearchContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btiBack = new DevComponents.DotNetBar.ButtonItem();
            this.btiForward = new DevComponents.DotNetBar.ButtonItem();
            this.btiRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.btiStop = new DevComponents.DotNetBar.ButtonItem();
            this.btiHome = new DevComponents.DotNetBar.ButtonItem();
            this.btiBookmark = new DevComponents.DotNetBar.ButtonItem();
            this.tbiNetAddrContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.barFindContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PanelStatus = new DevComponents.DotNetBar.Bar();
            this.lblAd = new DevComponents.DotNetBar.LabelItem();
            this.lblState = new DevComponents.DotNetBar.LabelItem();
            this.sliderPageZoom = new DevComponents.DotNetBar.SliderItem();
            this.labelTop = new System.Windows.Forms.Label();
            this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.balloonTip = new DevComponents.DotNetBar.BalloonTip();
            this.panelTab = new System.Windows.Forms.Panel();
            this.TabPages = new DevComponents.DotNetBar.SuperTabStrip();
            this.mSkinContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnSkin = new DevComponents.DotNetBar.ButtonX();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.mMinContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnMin = new DevComponents.DotNetBar.ButtonX();
            this.mMaxContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnMax = new DevComponents.DotNetBar.ButtonX();
            this.mNormalContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnNormal = new DevComponents.DotNetBar.ButtonX();
            this.mCloseContainer = new DevComponents.DotNetBar.ControlContainerItem();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.homeTab = new FerretBrowser.Controls.LxSuperTabItem();
            this.btiPlus = new DevComponents.DotNetBar.ButtonItem();
            this.balloonTip1 = new DevComponents.DotNetBar.BalloonTip();
            this.lblDownAnimation = new System.Windows.Forms.Label();
            this.addrTextUrl = new FerretBrowser.Controls.AddrTextBoxEx();
            this.menuStripTab.SuspendLayout();
            this.panelAllPages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PageSearchBar)).BeginInit();
            this.panelBookmark.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBarBookMark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barBookmark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barDevelopTool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barPopBookmark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barLogin)).BeginInit();
            this.panelAddrSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barAddrUrl)).BeginInit();
            this.barAddrUrl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barAddr)).BeginInit();
            this.barAddr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barFind)).BeginInit();
            this.barFind.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barSearch)).BeginInit();
            this.barSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PanelStatus)).BeginInit();
            this.panelTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabPages)).BeginInit();
            this.TabPages.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripTab
            // 
            this.menuStripTab.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStripTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCloseTab,
            this.menuCloseOtherTabs});
            this.menuStripTab.Name = "menuStripTab";
            this.menuStripTab.Size = new System.Drawing.Size(187, 48);
            // 
            // menuCloseTab
            // 
            this.menuCloseTab.Name = "menuCloseTab";
            this.menuCloseTab.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Control)));
            this.menuCloseTab.Size = new System.Drawing.Size(186, 22);
            this.menuCloseTab.Text = "关闭此标签";
            this.menuCloseTab.Click += new System.EventHandler(this.menuCloseTab_Click);
            // 
            // menuCloseOtherTabs
            // 
            this.menuCloseOtherTabs.Name = "menuCloseOtherTabs";
            this.menuCloseOtherTabs.Size = new System.Drawing.Size(186, 22);
            this.menuCloseOtherTabs.Text = "关闭其它所有标签";
            this.menuCloseOtherTabs.Click += new System.EventHandler(this.menuCloseOtherTabs_Click);
            // 
            // mPositionContainer
            // 
            this.mPositionContainer.AllowItemResize = true;
            this.mPositionContainer.Control = this.btnPosition;
            this.mPositionContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mPositionContainer.Name = "mPositionContainer";
            // 
            // btnPosition
            // 
            this.btnPosition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnPosition.BackColor = System.Drawing.Color.Transparent;
            this.btnPosition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnPosition.Image = global::FerretBrowser.Properties.Resources.cb_skin;
            this.btnPosition.Location = new System.Drawing.Point(946, 6);
            this.btnPosition.Name = "btnPosition";
            this.btnPosition.Size = new System.Drawing.Size(40, 26);
            this.btnPosition.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnPosition.TabIndex = 0;
            // 
            // panelAllPages
            // 
            this.panelAllPages.BackColor = System.Drawing.Color.White;
            this.panelAllPages.Controls.Add(this.PageSearchBar);
            this.panelAllPages.Controls.Add(this.btnCloseDT);
            this.panelAllPages.Controls.Add(this.tipsPanel);
            this.panelAllPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAllPages.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelAllPages.ForeColor = System.Drawing.Color.Black;
            this.panelAllPages.Location = new System.Drawing.Point(0, 121);
            this.panelAllPages.Margin = new System.Windows.Forms.Padding(0);
            this.panelAllPages.Name = "panelAllPages";
            this.panelAllPages.Size = new System.Drawing.Size(1175, 551);
            this.panelAllPages.TabIndex = 11;
            this.panelAllPages.Tag = "";
            this.panelAllPages.BackColorChanged += new System.EventHandler(this.panelAllPages_BackColorChanged);
            // 
            // PageSearchBar
            // 
            this.PageSearchBar.AntiAlias = true;
            this.PageSearchBar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.PageSearchBar.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.PageSearchBar.Font = this.Font;
            this.PageSearchBar.IsMaximized = false;
            this.PageSearchBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem1,
            this.textSearch,
            this.BtiNextSearch,
            this.BtiPrevSearch,
            this.BtiCloseSearch});
            this.PageSearchBar.Location = new System.Drawing.Point(0, 0);
            this.PageSearchBar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PageSearchBar.Name = "PageSearchBar";
            this.PageSearchBar.PaddingLeft = 8;
            this.PageSearchBar.Size = new System.Drawing.Size(360, 34);
            this.PageSearchBar.Stretch = true;
            this.PageSearchBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PageSearchBar.TabIndex = 3;
            this.PageSearchBar.TabStop = false;
            this.PageSearchBar.Text = "PageSearchBar";
            this.PageSearchBar.Visible = false;
            // 
            // labelItem1
            // 
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "查找";
            // 
            // textSearch
            // 
            this.textSearch.Name = "textSearch";
            this.textSearch.TextBoxWidth = 183;
            this.textSearch.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.textSearch.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.textSearch.WatermarkImage = global::FerretBrowser.Properties.Resources.search_inpage;
            this.textSearch.WatermarkText = "页内搜索";
            this.textSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtSearch_KeyDown);
            this.textSearch.TextChanged += new System.EventHandler(this.TxtSearch_TextChanged);
            // 
            // BtiNextSearch
            // 
            this.BtiNextSearch.Image = global::FerretBrowser.Properties.Resources.find_down;
            this.BtiNextSearch.Name = "BtiNextSearch";
            this.BtiNextSearch.Tag = "Find next (Enter)";
            this.BtiNextSearch.Tooltip = "下一个(Enter)";
            this.BtiNextSearch.Click += new System.EventHandler(this.BtnNextSearch_Click);
            // 
            // BtiPrevSearch
            // 
            this.BtiPrevSearch.Image = global::FerretBrowser.Properties.Resources.find_up;
            this.BtiPrevSearch.Name = "BtiPrevSearch";
            this.BtiPrevSearch.Tag = "Find previous (Shift+Enter)";
            this.BtiPrevSearch.Tooltip = "前一个(Shift+Enter)";
            this.BtiPrevSearch.Click += new System.EventHandler(this.BtnPrevSearch_Click);
            // 
            // BtiCloseSearch
            // 
            this.BtiCloseSearch.Image = global::FerretBrowser.Properties.Resources.find_close;
            this.BtiCloseSearch.Name = "BtiCloseSearch";
            this.BtiCloseSearch.Tag = "Close (Esc)";
            this.BtiCloseSearch.Tooltip = "关闭 (Esc关闭，F3打开)";
            this.BtiCloseSearch.Click += new System.EventHandler(this.BtnClearSearch_Click);
            // 
            // btnCloseDT
            // 
            this.btnCloseDT.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCloseDT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseDT.BackColor = System.Drawing.SystemColors.Control;
            this.btnCloseDT.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCloseDT.FocusCuesEnabled = false;
            this.btnCloseDT.Image = global::FerretBrowser.Properties.Resources.cb_close;
            this.btnCloseDT.Location = new System.Drawing.Point(980, 5);
            this.btnCloseDT.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCloseDT.Name = "btnCloseDT";
            this.btnCloseDT.Size = new System.Drawing.Size(14, 13);
            this.btnCloseDT.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCloseDT.TabIndex = 2;
            this.btnCloseDT.Tooltip = "关闭开发者工具";
            this.btnCloseDT.Visible = false;
            this.btnCloseDT.Click += new System.EventHandler(this.btnCloseDT_Click);
            // 
            // tipsPanel
            // 
            this.tipsPanel.AutoHideInterval = 500;
            this.tipsPanel.AutoSize = true;
            this.tipsPanel.BackColor = System.Drawing.Color.White;
            this.tipsPanel.Location = new System.Drawing.Point(302, 133);
            this.tipsPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tipsPanel.Name = "tipsPanel";
            this.tipsPanel.Size = new System.Drawing.Size(354, 112);
            this.tipsPanel.TabIndex = 5;
            this.tipsPanel.Visible = false;
            // 
            // webBrowserIe
            // 
            this.webBrowserIe.Location = new System.Drawing.Point(0, 0);
            this.webBrowserIe.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserIe.Name = "webBrowserIe";
            this.webBrowserIe.ScriptErrorsSuppressed = true;
            this.webBrowserIe.Size = new System.Drawing.Size(40, 40);
            this.webBrowserIe.TabIndex = 1;
            this.webBrowserIe.Visible = false;
            this.webBrowserIe.WebBrowserShortcutsEnabled = false;
            this.webBrowserIe.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserIe_DocumentCompleted);
            // 
            // panelBookmark
            // 
            this.panelBookmark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.panelBookmark.Controls.Add(this.contextMenuBarBookMark);
            this.panelBookmark.Controls.Add(this.barBookmark);
            this.panelBookmark.Controls.Add(this.barDevelopTool);
            this.panelBookmark.Controls.Add(this.barPopBookmark);
            this.panelBookmark.Controls.Add(this.barLogin);
            this.panelBookmark.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBookmark.ForeColor = System.Drawing.Color.Black;
            this.panelBookmark.Location = new System.Drawing.Point(0, 83);
            this.panelBookmark.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelBookmark.Name = "panelBookmark";
            this.panelBookmark.Size = new System.Drawing.Size(1175, 38);
            this.panelBookmark.TabIndex = 10;
            // 
            // contextMenuBarBookMark
            // 
            this.contextMenuBarBookMark.AntiAlias = true;
            this.contextMenuBarBookMark.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.contextMenuBarBookMark.Font = this.Font;
            this.contextMenuBarBookMark.IsMaximized = false;
            this.contextMenuBarBookMark.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuBookMark,
            this.menuLogin,
            this.menuBookMarkPopUp,
            this.menuFolder});
            this.contextMenuBarBookMark.Location = new System.Drawing.Point(322, 7);
            this.contextMenuBarBookMark.Margin = new System.Windows.Forms.Padding(2);
            this.contextMenuBarBookMark.Name = "contextMenuBarBookMark";
            this.contextMenuBarBookMark.Size = new System.Drawing.Size(514, 25);
            this.contextMenuBarBookMark.Stretch = true;
            this.contextMenuBarBookMark.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.contextMenuBarBookMark.TabIndex = 5;
            this.contextMenuBarBookMark.TabStop = false;
            this.contextMenuBarBookMark.Text = "contextMenuBar1";
            // 
            // menuBookMark
            // 
            this.menuBookMark.AutoExpandOnClick = true;
            this.menuBookMark.Name = "menuBookMark";
            this.menuBookMark.PopupWidth = 280;
            this.menuBookMark.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiMN_OpenNewTab,
            this.btiMN_OpenNewWin,
            this.btiMN_CopyUrl,
            this.btiMN_Edit,
            this.btiMN_NewFolder,
            this.btiMN_Delete,
            this.btiMN_BookMarkIsShow,
            this.btiMN_ZhengLi,
            this.btiMN_LoginIsShow});
            this.menuBookMark.SubItemsExpandWidth = 24;
            this.menuBookMark.Text = "书签栏右键菜单";
            // 
            // btiMN_OpenNewTab
            // 
            this.btiMN_OpenNewTab.Name = "btiMN_OpenNewTab";
            this.btiMN_OpenNewTab.Text = "在新标签中打开";
            this.btiMN_OpenNewTab.Click += new System.EventHandler(this.btiMN_OpenNewTab_Click);
            // 
            // btiMN_OpenNewWin
            // 
            this.btiMN_OpenNewWin.Name = "btiMN_OpenNewWin";
            this.btiMN_OpenNewWin.Text = "在新窗口中打开";
            this.btiMN_OpenNewWin.Click += new System.EventHandler(this.btiMN_OpenNewWin_Click);
            // 
            // btiMN_CopyUrl
            // 
            this.btiMN_CopyUrl.BeginGroup = true;
            this.btiMN_CopyUrl.Name = "btiMN_CopyUrl";
            this.btiMN_CopyUrl.Text = "复制链接";
            this.btiMN_CopyUrl.Click += new System.EventHandler(this.btiMN_CopyUrl_Click);
            // 
            // btiMN_Edit
            // 
            this.btiMN_Edit.Name = "btiMN_Edit";
            this.btiMN_Edit.Text = "修改...";
            this.btiMN_Edit.Click += new System.EventHandler(this.btiMN_Edit_Click);
            // 
            // btiMN_NewFolder
            // 
            this.btiMN_NewFolder.BeginGroup = true;
            this.btiMN_NewFolder.Name = "btiMN_NewFolder";
            this.btiMN_NewFolder.Text = "新建文件夹";
            this.btiMN_NewFolder.Click += new System.EventHandler(this.btiMN_NewFolder_Click);
            // 
            // btiMN_Delete
            // 
            this.btiMN_Delete.Name = "btiMN_Delete";
            this.btiMN_Delete.Text = "删除";
            this.btiMN_Delete.Click += new System.EventHandler(this.btiMN_Delete_Click);
            // 
            // btiMN_BookMarkIsShow
            // 
            this.btiMN_BookMarkIsShow.Checked = true;
            this.btiMN_BookMarkIsShow.Name = "btiMN_BookMarkIsShow";
            this.btiMN_BookMarkIsShow.Text = "书签栏显示状态";
            this.btiMN_BookMarkIsShow.Click += new System.EventHandler(this.btiMN_BookMarkIsShow_Click);
            // 
            // btiMN_ZhengLi
            // 
            this.btiMN_ZhengLi.Image = global::FerretBrowser.Properties.Resources.bookmark_full;
            this.btiMN_ZhengLi.Name = "btiMN_ZhengLi";
            this.btiMN_ZhengLi.Text = "整理书签";
            this.btiMN_ZhengLi.Click += new System.EventHandler(this.btiMN_ZhengLi_Click);
            // 
            // btiMN_LoginIsShow
            // 
            this.btiMN_LoginIsShow.Checked = true;
            this.btiMN_LoginIsShow.Name = "btiMN_LoginIsShow";
            this.btiMN_LoginIsShow.Text = "显示登录按钮";
            this.btiMN_LoginIsShow.Click += new System.EventHandler(this.btiMN_LoginIsShow_Click);
            // 
            // menuLogin
            // 
            this.menuLogin.AutoExpandOnClick = true;
            this.menuLogin.Name = "menuLogin";
            this.menuLogin.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.login_NewFolder,
            this.login_ShowBookmarkBar,
            this.login_ZhengLi,
            this.login_ShowLoginBtn});
            this.menuLogin.Text = "登录右键菜单";
            // 
            // login_NewFolder
            // 
            this.login_NewFolder.BeginGroup = true;
            this.login_NewFolder.Name = "login_NewFolder";
            this.login_NewFolder.Text = "新建文件夹";
            // 
            // login_ShowBookmarkBar
            // 
            this.login_ShowBookmarkBar.Name = "login_ShowBookmarkBar";
            this.login_ShowBookmarkBar.Text = "书签栏显示状态";
            // 
            // login_ZhengLi
            // 
            this.login_ZhengLi.Image = global::FerretBrowser.Properties.Resources.bookmark_full;
            this.login_ZhengLi.Name = "login_ZhengLi";
            this.login_ZhengLi.Text = "整理书签";
            // 
            // login_ShowLoginBtn
            // 
            this.login_ShowLoginBtn.Checked = true;
            this.login_ShowLoginBtn.Name = "login_ShowLoginBtn";
            this.login_ShowLoginBtn.Text = "显示登录按钮";
            // 
            // menuBookMarkPopUp
            // 
            this.menuBookMarkPopUp.AutoExpandOnClick = true;
            this.menuBookMarkPopUp.Name = "menuBookMarkPopUp";
            this.menuBookMarkPopUp.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiBM_AddBookMark,
            this.btiBM_EditBookMark});
            this.menuBookMarkPopUp.SubItemsExpandWidth = 24;
            this.menuBookMarkPopUp.Text = "书签菜单";
            // 
            // btiBM_AddBookMark
            // 
            this.btiBM_AddBookMark.Name = "btiBM_AddBookMark";
            this.btiBM_AddBookMark.Text = "添加书签";
            // 
            // btiBM_EditBookMark
            // 
            this.btiBM_EditBookMark.Name = "btiBM_EditBookMark";
            this.btiBM_EditBookMark.Text = "整理书签";
            // 
            // menuFolder
            // 
            this.menuFolder.AutoExpandOnClick = true;
            this.menuFolder.Name = "menuFolder";
            this.menuFolder.PopupWidth = 280;
            this.menuFolder.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.folder_Rename,
            this.folder_Delete,
            this.folder_ShowBookmarkBar,
            this.folder_ZhengLi,
            this.folder_ShowLoginBtn});
            this.menuFolder.SubItemsExpandWidth = 24;
            this.menuFolder.Text = "书签文件夹菜单";
            // 
            // folder_Rename
            // 
            this.folder_Rename.Name = "folder_Rename";
            this.folder_Rename.Text = "重命名";
            // 
            // folder_Delete
            // 
            this.folder_Delete.Name = "folder_Delete";
            this.folder_Delete.Text = "删除";
            this.folder_Delete.Click += new System.EventHandler(this.folder_Delete_Click);
            // 
            // folder_ShowBookmarkBar
            // 
            this.folder_ShowBookmarkBar.Name = "folder_ShowBookmarkBar";
            this.folder_ShowBookmarkBar.Text = "书签栏显示状态";
            // 
            // folder_ZhengLi
            // 
            this.folder_ZhengLi.Image = global::FerretBrowser.Properties.Resources.bookmark_full;
            this.folder_ZhengLi.Name = "folder_ZhengLi";
            this.folder_ZhengLi.Text = "整理书签";
            // 
            // folder_ShowLoginBtn
            // 
            this.folder_ShowLoginBtn.Name = "folder_ShowLoginBtn";
            this.folder_ShowLoginBtn.Text = "显示登录按钮";
            // 
            // barBookmark
            // 
            this.barBookmark.AntiAlias = true;
            this.barBookmark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barBookmark.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.barBookmark.Font = this.Font;
            this.barBookmark.IsMaximized = false;
            this.barBookmark.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelZhanWei});
            this.barBookmark.Location = new System.Drawing.Point(225, 0);
            this.barBookmark.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barBookmark.Name = "barBookmark";
            this.barBookmark.Size = new System.Drawing.Size(919, 39);
            this.barBookmark.Stretch = true;
            this.barBookmark.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barBookmark.TabIndex = 4;
            this.barBookmark.TabStop = false;
            this.barBookmark.Text = "bar1";
            this.barBookmark.Resize += new System.EventHandler(this.barBookmark_Resize);
            // 
            // labelZhanWei
            // 
            this.labelZhanWei.BeginGroup = true;
            this.labelZhanWei.Height = 36;
            this.labelZhanWei.Name = "labelZhanWei";
            this.labelZhanWei.Width = 1;
            // 
            // barDevelopTool
            // 
            this.barDevelopTool.AntiAlias = true;
            this.barDevelopTool.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDevelopTool.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.barDevelopTool.Font = this.Font;
            this.barDevelopTool.IsMaximized = false;
            this.barDevelopTool.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiDevTools});
            this.barDevelopTool.Location = new System.Drawing.Point(1144, 0);
            this.barDevelopTool.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barDevelopTool.Name = "barDevelopTool";
            this.barDevelopTool.Size = new System.Drawing.Size(31, 39);
            this.barDevelopTool.Stretch = true;
            this.barDevelopTool.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barDevelopTool.TabIndex = 4;
            this.barDevelopTool.TabStop = false;
            this.barDevelopTool.Text = "barDevelopTool";
            // 
            // btiDevTools
            // 
            this.btiDevTools.BeginGroup = true;
            this.btiDevTools.FixedSize = new System.Drawing.Size(36, 36);
            this.btiDevTools.Image = global::FerretBrowser.Properties.Resources.DevToolsOpen;
            this.btiDevTools.Name = "btiDevTools";
            this.btiDevTools.Tooltip = "开发者工具";
            this.btiDevTools.Click += new System.EventHandler(this.btiDevTools_Click);
            // 
            // barPopBookmark
            // 
            this.barPopBookmark.AntiAlias = true;
            this.barPopBookmark.Dock = System.Windows.Forms.DockStyle.Left;
            this.barPopBookmark.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.barPopBookmark.Font = this.Font;
            this.barPopBookmark.IsMaximized = false;
            this.barPopBookmark.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiBookmarkMenu});
            this.barPopBookmark.Location = new System.Drawing.Point(121, 0);
            this.barPopBookmark.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barPopBookmark.Name = "barPopBookmark";
            this.barPopBookmark.Size = new System.Drawing.Size(104, 43);
            this.barPopBookmark.Stretch = true;
            this.barPopBookmark.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barPopBookmark.TabIndex = 3;
            this.barPopBookmark.TabStop = false;
            this.barPopBookmark.Text = "bar2";
            // 
            // btiBookmarkMenu
            // 
            this.btiBookmarkMenu.BeginGroup = true;
            this.btiBookmarkMenu.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btiBookmarkMenu.FixedSize = new System.Drawing.Size(100, 40);
            this.btiBookmarkMenu.Image = global::FerretBrowser.Properties.Resources.bookmark_full;
            this.btiBookmarkMenu.ImagePaddingHorizontal = 4;
            this.btiBookmarkMenu.Name = "btiBookmarkMenu";
            this.btiBookmarkMenu.SubItemsExpandWidth = 18;
            this.btiBookmarkMenu.Text = "书签(&M)";
            this.btiBookmarkMenu.Click += new System.EventHandler(this.btiBookmark_Click);
            this.btiBookmarkMenu.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btiBookmarkMenu_MouseUp);
            // 
            // barLogin
            // 
            this.barLogin.AntiAlias = true;
            this.barLogin.Dock = System.Windows.Forms.DockStyle.Left;
            this.barLogin.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.barLogin.Font = this.Font;
            this.barLogin.IsMaximized = false;
            this.barLogin.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiLogin});
            this.barLogin.Location = new System.Drawing.Point(0, 0);
            this.barLogin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barLogin.Name = "barLogin";
            this.barLogin.PaddingBottom = 0;
            this.barLogin.Size = new System.Drawing.Size(121, 42);
            this.barLogin.Stretch = true;
            this.barLogin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barLogin.TabIndex = 4;
            this.barLogin.TabStop = false;
            this.barLogin.Text = "barLogin";
            // 
            // btiLogin
            // 
            this.btiLogin.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btiLogin.FixedSize = new System.Drawing.Size(120, 40);
            this.btiLogin.Image = global::FerretBrowser.Properties.Resources.login_head;
            this.btiLogin.ImagePaddingHorizontal = 6;
            this.btiLogin.Name = "btiLogin";
            this.btiLogin.Stretch = true;
            this.btiLogin.Text = "登录(&L)";
            this.btiLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnMailbox
            // 
            this.btnMailbox.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnMailbox.Image = global::FerretBrowser.Properties.Resources.mbox;
            this.btnMailbox.Name = "btnMailbox";
            this.btnMailbox.Text = "邮箱管理";
            this.btnMailbox.Tooltip = "轻松访问您的邮箱";
            // 
            // panelAddrSearch
            // 
            this.panelAddrSearch.BackColor = System.Drawing.Color.Transparent;
            this.panelAddrSearch.Controls.Add(this.barAddrUrl);
            this.panelAddrSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAddrSearch.ForeColor = System.Drawing.Color.Black;
            this.panelAddrSearch.Location = new System.Drawing.Point(0, 44);
            this.panelAddrSearch.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelAddrSearch.Name = "panelAddrSearch";
            this.panelAddrSearch.Size = new System.Drawing.Size(1175, 39);
            this.panelAddrSearch.TabIndex = 9;
            this.panelAddrSearch.Resize += new System.EventHandler(this.panelAddrSearch_Resize);
            // 
            // barAddrUrl
            // 
            this.barAddrUrl.AntiAlias = true;
            this.barAddrUrl.Controls.Add(this.barAddr);
            this.barAddrUrl.Controls.Add(this.barFind);
            this.barAddrUrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barAddrUrl.DockSide = DevComponents.DotNetBar.eDockSide.Left;
            this.barAddrUrl.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barAddrUrl.IsMaximized = false;
            this.barAddrUrl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiBack,
            this.btiForward,
            this.btiRefresh,
            this.btiStop,
            this.btiHome,
            this.btiBookmark,
            this.tbiNetAddrContainer,
            this.barFindContainer});
            this.barAddrUrl.Location = new System.Drawing.Point(0, 0);
            this.barAddrUrl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barAddrUrl.Name = "barAddrUrl";
            this.barAddrUrl.Size = new System.Drawing.Size(1175, 44);
            this.barAddrUrl.Stretch = true;
            this.barAddrUrl.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barAddrUrl.TabIndex = 7;
            this.barAddrUrl.TabStop = false;
            this.barAddrUrl.Resize += new System.EventHandler(this.barAddrUrl_Resize);
            // 
            // barAddr
            // 
            this.barAddr.AntiAlias = true;
            this.barAddr.BackColor = System.Drawing.Color.White;
            this.barAddr.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.barAddr.Controls.Add(this.mAddrBox);
            this.barAddr.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.barAddr.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barAddr.IsMaximized = false;
            this.barAddr.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mLeftButton,
            this.mAddrBoxControlContainerItem,
            this.mButton_SelectAll,
            this.mButton_Copy,
            this.mButton_Paste,
            this.mRightButton});
            this.barAddr.Location = new System.Drawing.Point(231, 7);
            this.barAddr.Margin = new System.Windows.Forms.Padding(0);
            this.barAddr.Name = "barAddr";
            this.barAddr.PaddingBottom = 0;
            this.barAddr.PaddingLeft = 0;
            this.barAddr.PaddingRight = 0;
            this.barAddr.PaddingTop = 0;
            this.barAddr.Size = new System.Drawing.Size(463, 28);
            this.barAddr.Stretch = true;
            this.barAddr.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barAddr.TabIndex = 12;
            this.barAddr.TabStop = false;
            this.barAddr.Text = "barAddr";
            // 
            // mAddrBox
            // 
            this.mAddrBox.BackColor = System.Drawing.Color.Transparent;
            this.mAddrBox.ForeColor = System.Drawing.Color.Black;
            this.mAddrBox.Location = new System.Drawing.Point(30, 4);
            this.mAddrBox.Margin = new System.Windows.Forms.Padding(4);
            this.mAddrBox.Name = "mAddrBox";
            this.mAddrBox.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.mAddrBox.Size = new System.Drawing.Size(241, 22);
            this.mAddrBox.TabIndex = 1;
            this.mAddrBox.TextHeight = 12;
            this.mAddrBox.WatermarkText = "";
            // 
            // mLeftButton
            // 
            this.mLeftButton.Image = global::FerretBrowser.Properties.Resources.bookmark_Inable;
            this.mLeftButton.Name = "mLeftButton";
            // 
            // mAddrBoxControlContainerItem
            // 
            this.mAddrBoxControlContainerItem.AllowItemResize = true;
            this.mAddrBoxControlContainerItem.Control = this.mAddrBox;
            this.mAddrBoxControlContainerItem.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mAddrBoxControlContainerItem.Name = "mAddrBoxControlContainerItem";
            this.mAddrBoxControlContainerItem.Stretch = true;
            // 
            // mButton_SelectAll
            // 
            this.mButton_SelectAll.Name = "mButton_SelectAll";
            this.mButton_SelectAll.Text = "全选(&A)";
            this.mButton_SelectAll.Click += new System.EventHandler(this.mButton_SelectAll_Click);
            // 
            // mButton_Copy
            // 
            this.mButton_Copy.Name = "mButton_Copy";
            this.mButton_Copy.Text = "复制(&C)";
            this.mButton_Copy.Click += new System.EventHandler(this.mButton_Copy_Click);
            // 
            // mButton_Paste
            // 
            this.mButton_Paste.Name = "mButton_Paste";
            this.mButton_Paste.Text = "粘贴(&P)";
            this.mButton_Paste.Click += new System.EventHandler(this.mButton_Paste_Click);
            // 
            // mRightButton
            // 
            this.mRightButton.Image = global::FerretBrowser.Properties.Resources.go2;
            this.mRightButton.Name = "mRightButton";
            this.mRightButton.Tooltip = "打开网页";
            // 
            // barFind
            // 
            this.barFind.AntiAlias = true;
            this.barFind.BackColor = System.Drawing.Color.Transparent;
            this.barFind.Controls.Add(this.barSearch);
            this.barFind.DockSide = DevComponents.DotNetBar.eDockSide.Top;
            this.barFind.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barFind.IsMaximized = false;
            this.barFind.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiPhotos,
            this.btiExcel,
            this.btiDownload,
            this.btiCutScreen,
            this.btiHistory,
            this.btiAppCenter,
            this.btiMenu,
            this.btiSearchEngines,
            this.buttonItem4,
            this.tbiSearchContainer});
            this.barFind.Location = new System.Drawing.Point(698, 2);
            this.barFind.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.barFind.Name = "barFind";
            this.barFind.PaddingLeft = 12;
            this.barFind.PaddingRight = 6;
            this.barFind.SingleLineColor = System.Drawing.Color.Transparent;
            this.barFind.Size = new System.Drawing.Size(474, 39);
            this.barFind.Stretch = true;
            this.barFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barFind.TabIndex = 9;
            this.barFind.TabStop = false;
            // 
            // barSearch
            // 
            this.barSearch.AntiAlias = true;
            this.barSearch.BackColor = System.Drawing.Color.White;
            this.barSearch.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.barSearch.Controls.Add(this.tbiSearch);
            this.barSearch.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barSearch.IsMaximized = false;
            this.barSearch.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tbiSearchBoxContainer});
            this.barSearch.Location = new System.Drawing.Point(356, 6);
            this.barSearch.Margin = new System.Windows.Forms.Padding(0);
            this.barSearch.Name = "barSearch";
            this.barSearch.PaddingBottom = 0;
            this.barSearch.PaddingLeft = 0;
            this.barSearch.PaddingRight = 0;
            this.barSearch.PaddingTop = 0;
            this.barSearch.Size = new System.Drawing.Size(110, 26);
            this.barSearch.Stretch = true;
            this.barSearch.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.barSearch.TabIndex = 12;
            this.barSearch.TabStop = false;
            this.barSearch.Text = "barSearch";
            // 
            // tbiSearch
            // 
            this.tbiSearch.BackColor = System.Drawing.Color.Transparent;
            this.tbiSearch.ForeColor = System.Drawing.Color.Black;
            this.tbiSearch.Location = new System.Drawing.Point(2, 3);
            this.tbiSearch.Margin = new System.Windows.Forms.Padding(4);
            this.tbiSearch.Name = "tbiSearch";
            this.tbiSearch.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tbiSearch.Size = new System.Drawing.Size(106, 22);
            this.tbiSearch.TabIndex = 0;
            this.tbiSearch.TextHeight = 12;
            this.tbiSearch.WatermarkText = "";
            // 
            // tbiSearchBoxContainer
            // 
            this.tbiSearchBoxContainer.AllowItemResize = true;
            this.tbiSearchBoxContainer.Control = this.tbiSearch;
            this.tbiSearchBoxContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.tbiSearchBoxContainer.Name = "tbiSearchBoxContainer";
            this.tbiSearchBoxContainer.Stretch = true;
            // 
            // btiPhotos
            // 
            this.btiPhotos.BeginGroup = true;
            this.btiPhotos.Image = global::FerretBrowser.Properties.Resources.PhotosApp;
            this.btiPhotos.Name = "btiPhotos";
            this.btiPhotos.Text = "打开保存图片功能";
            this.btiPhotos.Tooltip = "已经关闭保存图片功能。此功能打开后，将保存浏览网页中的所有图片到指定的文件夹";
            this.btiPhotos.Click += new System.EventHandler(this.btiPhotos_Click);
            // 
            // btiExcel
            // 
            this.btiExcel.Image = global::FerretBrowser.Properties.Resources.excel;
            this.btiExcel.Name = "btiExcel";
            this.btiExcel.Text = "导出网页中的表格数据";
            this.btiExcel.Tooltip = "一键导出网页中的所有表格数据";
            this.btiExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btiDownload
            // 
            this.btiDownload.Image = global::FerretBrowser.Properties.Resources.download;
            this.btiDownload.Name = "btiDownload";
            this.btiDownload.Text = "下载管理器";
            this.btiDownload.Tooltip = "打开下载管理器";
            this.btiDownload.Click += new System.EventHandler(this.btnDownloads_Click);
            // 
            // btiCutScreen
            // 
            this.btiCutScreen.Image = global::FerretBrowser.Properties.Resources.PrintScr;
            this.btiCutScreen.Name = "btiCutScreen";
            this.btiCutScreen.Text = "截图";
            this.btiCutScreen.Tooltip = "截图 快捷捷Ctrl+Shift+X";
            this.btiCutScreen.Click += new System.EventHandler(this.btiCutScreen_Click);
            // 
            // btiHistory
            // 
            this.btiHistory.Image = global::FerretBrowser.Properties.Resources.history;
            this.btiHistory.Name = "btiHistory";
            this.btiHistory.Text = "历史";
            this.btiHistory.Tooltip = "历史";
            this.btiHistory.Click += new System.EventHandler(this.btiHistory_Click);
            // 
            // btiAppCenter
            // 
            this.btiAppCenter.Image = global::FerretBrowser.Properties.Resources.appcenter;
            this.btiAppCenter.Name = "btiAppCenter";
            this.btiAppCenter.Text = "应用中心";
            this.btiAppCenter.Tooltip = "打开应用中心";
            this.btiAppCenter.Click += new System.EventHandler(this.btiAppCenter_Click);
            // 
            // btiMenu
            // 
            this.btiMenu.Image = global::FerretBrowser.Properties.Resources.nav_menu;
            this.btiMenu.Name = "btiMenu";
            this.btiMenu.Text = "菜单";
            this.btiMenu.Tooltip = "菜单";
            this.btiMenu.Click += new System.EventHandler(this.btiMenu_Click);
            // 
            // btiSearchEngines
            // 
            this.btiSearchEngines.BeginGroup = true;
            this.btiSearchEngines.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btiSearchEngines.FixedSize = new System.Drawing.Size(0, 32);
            this.btiSearchEngines.Image = global::FerretBrowser.Properties.Resources.baidu;
            this.btiSearchEngines.Name = "btiSearchEngines";
            this.btiSearchEngines.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem3});
            this.btiSearchEngines.Text = "百度";
            this.btiSearchEngines.Tooltip = "百度";
            this.btiSearchEngines.Click += new System.EventHandler(this.btiSearch_Click);
            // 
            // buttonItem3
            // 
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "buttonItem2";
            // 
            // buttonItem4
            // 
            this.buttonItem4.ImageFixedSize = new System.Drawing.Size(1, 26);
            this.buttonItem4.Name = "buttonItem4";
            // 
            // tbiSearchContainer
            // 
            this.tbiSearchContainer.AllowItemResize = true;
            this.tbiSearchContainer.Control = this.barSearch;
            this.tbiSearchContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.tbiSearchContainer.Name = "tbiSearchContainer";
            this.tbiSearchContainer.Stretch = true;
            // 
            // btiBack
            // 
            this.btiBack.Image = global::FerretBrowser.Properties.Resources.nav_back;
            this.btiBack.Name = "btiBack";
            this.btiBack.Text = "后退";
            this.btiBack.Tooltip = "后退";
            this.btiBack.Click += new System.EventHandler(this.bBack_Click);
            // 
            // btiForward
            // 
            this.btiForward.Image = ((System.Drawing.Image)(resources.GetObject("btiForward.Image")));
            this.btiForward.Name = "btiForward";
            this.btiForward.Text = "前进";
            this.btiForward.Tooltip = "前进";
            this.btiForward.Click += new System.EventHandler(this.bForward_Click);
            // 
            // btiRefresh
            // 
            this.btiRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btiRefresh.Image")));
            this.btiRefresh.Name = "btiRefresh";
            this.btiRefresh.Text = "刷新(&R)";
            this.btiRefresh.Tooltip = "刷新(&R)  快捷键F5";
            this.btiRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // btiStop
            // 
            this.btiStop.Image = global::FerretBrowser.Properties.Resources.nav_stop;
            this.btiStop.Name = "btiStop";
            this.btiStop.Text = "停止加载(&S)";
            this.btiStop.Tooltip = "停止加载(&S)";
            this.btiStop.Click += new System.EventHandler(this.bStop_Click);
            // 
            // btiHome
            // 
            this.btiHome.Image = ((System.Drawing.Image)(resources.GetObject("btiHome.Image")));
            this.btiHome.KeyTips = "打开主页";
            this.btiHome.Name = "btiHome";
            this.btiHome.Text = "打开主页";
            this.btiHome.Tooltip = "打开主页";
            this.btiHome.Click += new System.EventHandler(this.btiHome_Click);
            // 
            // btiBookmark
            // 
            this.btiBookmark.Image = ((System.Drawing.Image)(resources.GetObject("btiBookmark.Image")));
            this.btiBookmark.Name = "btiBookmark";
            this.btiBookmark.Text = "打开书签";
            this.btiBookmark.Tooltip = "打开书签";
            this.btiBookmark.Click += new System.EventHandler(this.btiBookmark_Click);
            // 
            // tbiNetAddrContainer
            // 
            this.tbiNetAddrContainer.AllowItemResize = true;
            this.tbiNetAddrContainer.Control = this.barAddr;
            this.tbiNetAddrContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.tbiNetAddrContainer.Name = "tbiNetAddrContainer";
            this.tbiNetAddrContainer.Stretch = true;
            // 
            // barFindContainer
            // 
            this.barFindContainer.AllowItemResize = false;
            this.barFindContainer.Control = this.barFind;
            this.barFindContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.barFindContainer.Name = "barFindContainer";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(1, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(932, 68);
            this.panel1.TabIndex = 2;
            // 
            // PanelStatus
            // 
            this.PanelStatus.AntiAlias = true;
            this.PanelStatus.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.PanelStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelStatus.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PanelStatus.IsMaximized = false;
            this.PanelStatus.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblAd,
            this.lblState,
            this.sliderPageZoom});
            this.PanelStatus.Location = new System.Drawing.Point(0, 672);
            this.PanelStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.PanelStatus.Name = "PanelStatus";
            this.PanelStatus.PaddingLeft = 8;
            this.PanelStatus.Size = new System.Drawing.Size(1175, 22);
            this.PanelStatus.Stretch = true;
            this.PanelStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PanelStatus.TabIndex = 8;
            this.PanelStatus.TabStop = false;
            // 
            // lblAd
            // 
            this.lblAd.BackColor = System.Drawing.Color.Transparent;
            this.lblAd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAd.ForeColor = System.Drawing.Color.Blue;
            this.lblAd.Name = "lblAd";
            this.lblAd.Symbol = "\uF05A";
            this.lblAd.SymbolColor = System.Drawing.Color.Blue;
            this.lblAd.SymbolSize = 8F;
            this.lblAd.Text = "倾情奉献，三个绝不：绝不乱推广告、绝不收集用户信息、绝不捆绑下载！   ";
            this.lblAd.Tooltip = "点击可查看详情";
            this.lblAd.Click += new System.EventHandler(this.lblAd_Click);
            // 
            // lblState
            // 
            this.lblState.BackColor = System.Drawing.Color.Transparent;
            this.lblState.Name = "lblState";
            this.lblState.Text = "就绪";
            // 
            // sliderPageZoom
            // 
            this.sliderPageZoom.EnableMarkup = false;
            this.sliderPageZoom.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.sliderPageZoom.LabelWidth = 90;
            this.sliderPageZoom.Maximum = 400;
            this.sliderPageZoom.Minimum = 50;
            this.sliderPageZoom.Name = "sliderPageZoom";
            this.sliderPageZoom.Step = 0;
            this.sliderPageZoom.Text = "网页缩放100%";
            this.sliderPageZoom.Value = 100;
            this.sliderPageZoom.ValueChanging += new DevComponents.DotNetBar.CancelIntValueEventHandler(this.sliderPageZoom_ValueChanging);
            this.sliderPageZoom.Click += new System.EventHandler(this.sliderPageZoom_Click);
            // 
            // labelTop
            // 
            this.labelTop.BackColor = System.Drawing.Color.White;
            this.labelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTop.ForeColor = System.Drawing.Color.Black;
            this.labelTop.Location = new System.Drawing.Point(0, 44);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(1175, 0);
            this.labelTop.TabIndex = 2;
            this.labelTop.Tag = "用于占位";
            this.labelTop.Visible = false;
            // 
            // styleManager
            // 
            this.styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2007Blue;
            this.styleManager.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(43, 87, 154));
            // 
            // panelTab
            // 
            this.panelTab.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(211)))), ((int)(((byte)(211)))));
            this.panelTab.Controls.Add(this.TabPages);
            this.panelTab.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTab.ForeColor = System.Drawing.Color.Black;
            this.panelTab.Location = new System.Drawing.Point(0, 6);
            this.panelTab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panelTab.Name = "panelTab";
            this.panelTab.Size = new System.Drawing.Size(1175, 38);
            this.panelTab.TabIndex = 5;
            // 
            // TabPages
            // 
            this.TabPages.AutoSelectAttachedControl = false;
            this.TabPages.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.TabPages.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TabPages.ContainerControlProcessDialogKey = true;
            this.TabPages.ContextMenuStrip = this.menuStripTab;
            this.TabPages.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.TabPages.ControlBox.MenuBox.Name = "";
            this.TabPages.ControlBox.Name = "";
            this.TabPages.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.TabPages.ControlBox.MenuBox,
            this.TabPages.ControlBox.CloseBox,
            this.mSkinContainer,
            this.mMinContainer,
            this.mMaxContainer,
            this.mNormalContainer,
            this.mCloseContainer});
            this.TabPages.Controls.Add(this.btnSkin);
            this.TabPages.Controls.Add(this.btnMin);
            this.TabPages.Controls.Add(this.btnMax);
            this.TabPages.Controls.Add(this.btnNormal);
            this.TabPages.Controls.Add(this.btnClose);
            this.TabPages.Dock = System.Windows.Forms.DockStyle.Top;
            this.TabPages.FixedTabSize = new System.Drawing.Size(270, 0);
            this.TabPages.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabPages.ForeColor = System.Drawing.Color.Black;
            this.TabPages.Location = new System.Drawing.Point(0, 0);
            this.TabPages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.TabPages.Name = "TabPages";
            this.TabPages.ReorderTabsEnabled = true;
            this.TabPages.SelectedTabIndex = 0;
            this.TabPages.Size = new System.Drawing.Size(1175, 38);
            this.TabPages.TabCloseButtonHot = null;
            this.TabPages.TabIndex = 4;
            this.TabPages.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.homeTab,
            this.btiPlus});
            this.TabPages.TabVerticalSpacing = 0;
            this.TabPages.Text = "TabPages";
            this.TabPages.TabMoved += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabMovedEventArgs>(this.TabPages_TabMoved);
            this.TabPages.TabRemoved += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripTabRemovedEventArgs>(this.TabPages_TabRemoved);
            this.TabPages.SelectedTabChanging += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangingEventArgs>(this.TabPages_SelectedTabChanging);
            this.TabPages.SelectedTabChanged += new System.EventHandler<DevComponents.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.TabPages_OnSelectedTabChanged);
            this.TabPages.MeasureTabItem += new System.EventHandler<DevComponents.DotNetBar.SuperTabMeasureTabItemEventArgs>(this.TabPages_MeasureTabItem);
            this.TabPages.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPages_TabStripMouseDown);
            this.TabPages.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TabPages_TabStripMouseUp);
            this.TabPages.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TabPages_TabStripMouseMove);
            this.TabPages.SizeChanged += new System.EventHandler(this.TabPages_SizeChanged);
            this.TabPages.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TabPages_TabStripMouseDoubleClick);
            this.TabPages.Resize += new System.EventHandler(this.TabPages_Resize);
            // 
            // mSkinContainer
            // 
            this.mSkinContainer.AllowItemResize = true;
            this.mSkinContainer.Control = this.btnSkin;
            this.mSkinContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mSkinContainer.Name = "mSkinContainer";
            // 
            // btnSkin
            // 
            this.btnSkin.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnSkin.BackColor = System.Drawing.Color.Transparent;
            this.btnSkin.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnSkin.FocusCuesEnabled = false;
            this.btnSkin.Image = global::FerretBrowser.Properties.Resources.cb_skin;
            this.btnSkin.Location = new System.Drawing.Point(977, 4);
            this.btnSkin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSkin.Name = "btnSkin";
            this.btnSkin.Size = new System.Drawing.Size(34, 29);
            this.btnSkin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnSkin.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1});
            this.btnSkin.TabIndex = 1;
            this.btnSkin.Tooltip = "换肤";
            this.btnSkin.PopupOpen += new System.EventHandler(this.btnSkin_PopupOpen);
            this.btnSkin.Click += new System.EventHandler(this.btnSkin_Click);
            // 
            // buttonItem1
            // 
            this.buttonItem1.GlobalItem = false;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "buttonItem1";
            // 
            // mMinContainer
            // 
            this.mMinContainer.AllowItemResize = true;
            this.mMinContainer.Control = this.btnMin;
            this.mMinContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mMinContainer.Name = "mMinContainer";
            // 
            // btnMin
            // 
            this.btnMin.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnMin.BackColor = System.Drawing.Color.Transparent;
            this.btnMin.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnMin.FocusCuesEnabled = false;
            this.btnMin.Image = global::FerretBrowser.Properties.Resources.cb_min;
            this.btnMin.Location = new System.Drawing.Point(1017, 4);
            this.btnMin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new System.Drawing.Size(34, 29);
            this.btnMin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMin.TabIndex = 2;
            this.btnMin.Tooltip = "最小化";
            this.btnMin.Click += new System.EventHandler(this.btnMin_Click);
            // 
            // mMaxContainer
            // 
            this.mMaxContainer.AllowItemResize = true;
            this.mMaxContainer.Control = this.btnMax;
            this.mMaxContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mMaxContainer.Name = "mMaxContainer";
            this.mMaxContainer.Visible = false;
            // 
            // btnMax
            // 
            this.btnMax.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnMax.BackColor = System.Drawing.Color.Transparent;
            this.btnMax.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnMax.FocusCuesEnabled = false;
            this.btnMax.Image = global::FerretBrowser.Properties.Resources.cb_max;
            this.btnMax.Location = new System.Drawing.Point(1057, 4);
            this.btnMax.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnMax.Name = "btnMax";
            this.btnMax.Size = new System.Drawing.Size(34, 29);
            this.btnMax.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnMax.TabIndex = 1;
            this.btnMax.Tooltip = "最大化";
            this.btnMax.Click += new System.EventHandler(this.btnMax_Click);
            // 
            // mNormalContainer
            // 
            this.mNormalContainer.AllowItemResize = true;
            this.mNormalContainer.Control = this.btnNormal;
            this.mNormalContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mNormalContainer.Name = "mNormalContainer";
            // 
            // btnNormal
            // 
            this.btnNormal.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnNormal.BackColor = System.Drawing.Color.Transparent;
            this.btnNormal.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnNormal.FocusCuesEnabled = false;
            this.btnNormal.Image = global::FerretBrowser.Properties.Resources.cb_normal;
            this.btnNormal.Location = new System.Drawing.Point(1097, 4);
            this.btnNormal.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnNormal.Name = "btnNormal";
            this.btnNormal.Size = new System.Drawing.Size(34, 29);
            this.btnNormal.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnNormal.TabIndex = 3;
            this.btnNormal.Tooltip = "恢复";
            this.btnNormal.Click += new System.EventHandler(this.btnNormal_Click);
            // 
            // mCloseContainer
            // 
            this.mCloseContainer.AllowItemResize = true;
            this.mCloseContainer.Control = this.btnClose;
            this.mCloseContainer.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.mCloseContainer.Name = "mCloseContainer";
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClose.FocusCuesEnabled = false;
            this.btnClose.Image = global::FerretBrowser.Properties.Resources.cb_close;
            this.btnClose.Location = new System.Drawing.Point(1137, 4);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(34, 29);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 4;
            this.btnClose.Tooltip = "关闭里讯浏览器";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // homeTab
            // 
            this.homeTab.CloseButtonVisible = false;
            this.homeTab.EnableImageAnimation = true;
            this.homeTab.FixedTabSize = new System.Drawing.Size(0, 36);
            this.homeTab.GlobalItem = false;
            this.homeTab.Image = global::FerretBrowser.Properties.Resources.logo16;
            this.homeTab.Name = "homeTab";
            this.homeTab.Text = "里讯首页";
            this.homeTab.TextAlignment = DevComponents.DotNetBar.eItemAlignment.Near;
            // 
            // btiPlus
            // 
            this.btiPlus.EnableImageAnimation = true;
            this.btiPlus.FixedSize = new System.Drawing.Size(36, 36);
            this.btiPlus.GlobalItem = false;
            this.btiPlus.Image = global::FerretBrowser.Properties.Resources.tab_plus;
            this.btiPlus.Name = "btiPlus";
            this.btiPlus.Tooltip = "新建标签页";
            this.btiPlus.Click += new System.EventHandler(this.btiPlus_Click);
            // 
            // lblDownAnimation
            // 
            this.lblDownAnimation.BackColor = System.Drawing.Color.Transparent;
            this.lblDownAnimation.ForeColor = System.Drawing.Color.Black;
            this.lblDownAnimation.Image = global::FerretBrowser.Properties.Resources.down;
            this.lblDownAnimation.Location = new System.Drawing.Point(470, 418);
            this.lblDownAnimation.Name = "lblDownAnimation";
            this.lblDownAnimation.Size = new System.Drawing.Size(26, 26);
            this.lblDownAnimation.TabIndex = 14;
            this.lblDownAnimation.Tag = "下载动画";
            this.lblDownAnimation.Visible = false;
            // 
            // addrTextUrl
            // 
            this.addrTextUrl.BackColor = System.Drawing.Color.White;
            this.addrTextUrl.ButtonLeftVisible = false;
            this.addrTextUrl.ButtonRightVisible = false;
            this.addrTextUrl.ForeColor = System.Drawing.Color.Black;
            this.addrTextUrl.ImageList = null;
            this.addrTextUrl.IsAddrTextBox = true;
            this.addrTextUrl.Location = new System.Drawing.Point(231, 5);
            this.addrTextUrl.Margin = new System.Windows.Forms.Padding(0);
            this.addrTextUrl.Name = "addrTextUrl";
            this.addrTextUrl.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.addrTextUrl.Size = new System.Drawing.Size(525, 28);
            this.addrTextUrl.TabIndex = 0;
            this.addrTextUrl.ToolTips = "双击可全选；回车打开此网址";
            this.addrTextUrl.WatermarkText = "";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1175, 694);
            this.Controls.Add(this.lblDownAnimation);
            this.Controls.Add(this.panelAllPages);
            this.Controls.Add(this.panelBookmark);
            this.Controls.Add(this.panelAddrSearch);
            this.Controls.Add(this.PanelStatus);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.panelTab);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStripTab.ResumeLayout(false);
            this.panelAllPages.ResumeLayout(false);
            this.panelAllPages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PageSearchBar)).EndInit();
            this.panelBookmark.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBarBookMark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barBookmark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barDevelopTool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barPopBookmark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barLogin)).EndInit();
            this.panelAddrSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barAddrUrl)).EndInit();
            this.barAddrUrl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barAddr)).EndInit();
            this.barAddr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barFind)).EndInit();
            this.barFind.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barSearch)).EndInit();
            this.barSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PanelStatus)).EndInit();
            this.panelTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabPages)).EndInit();
            this.TabPages.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
