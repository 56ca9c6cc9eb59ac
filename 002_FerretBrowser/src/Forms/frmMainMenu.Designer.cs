namespace FerretBrowser.Forms
{
    partial class frmMainMenu
    {        
        /// <summary>
        ///  必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
 
        /// <summary>
        ///  清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        ///  设计器支持所需的方法 - 不要
        ///  使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainMenu));
            this.panelLogin = new DevComponents.DotNetBar.PanelEx();
            this.lblState = new DevComponents.DotNetBar.LabelX();
            this.lblUser = new DevComponents.DotNetBar.LabelX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.itemPanel = new DevComponents.DotNetBar.ItemPanel();
            this.metroTileItem = new DevComponents.DotNetBar.ButtonItem();
            this.menuPanel = new DevComponents.DotNetBar.ItemPanel();
            this.menuItemPageZoom = new DevComponents.DotNetBar.ButtonItem();
            this.menuItemPageSearch = new DevComponents.DotNetBar.ButtonItem();
            this.menuItemDefaultBrowser = new DevComponents.DotNetBar.ButtonItem();
            this.menuItemDevTools = new DevComponents.DotNetBar.ButtonItem();
            this.menuItemFeeds = new DevComponents.DotNetBar.ButtonItem();
            this.menuItemHelps = new DevComponents.DotNetBar.ButtonItem();
            this.btnCheckNewVersion = new DevComponents.DotNetBar.ButtonItem();
            this.panelLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLogin
            // 
            this.panelLogin.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelLogin.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelLogin.Controls.Add(this.lblState);
            this.panelLogin.Controls.Add(this.lblUser);
            this.panelLogin.Controls.Add(this.pictureBox1);
            this.panelLogin.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelLogin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLogin.Location = new System.Drawing.Point(1, 1);
            this.panelLogin.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.panelLogin.Name = "panelLogin";
            this.panelLogin.Size = new System.Drawing.Size(270, 81);
            this.panelLogin.Style.Alignment = System.Drawing.StringAlignment.Far;
            this.panelLogin.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelLogin.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Right;
            this.panelLogin.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelLogin.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelLogin.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelLogin.Style.GradientAngle = 90;
            this.panelLogin.TabIndex = 0;
            this.panelLogin.Click += new System.EventHandler(this.panelLogin_Click);
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            // 
            // 
            // 
            this.lblState.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblState.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblState.ForeColor = System.Drawing.Color.Black;
            this.lblState.Location = new System.Drawing.Point(114, 44);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(87, 18);
            this.lblState.TabIndex = 2;
            this.lblState.Text = "登录有惊喜哦~";
            this.lblState.Click += new System.EventHandler(this.panelLogin_Click);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            // 
            // 
            // 
            this.lblUser.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblUser.ForeColor = System.Drawing.Color.Black;
            this.lblUser.Location = new System.Drawing.Point(114, 23);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(93, 18);
            this.lblUser.TabIndex = 1;
            this.lblUser.Text = "登录里讯浏览器";
            this.lblUser.Click += new System.EventHandler(this.panelLogin_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ForeColor = System.Drawing.Color.Black;
            this.pictureBox1.Image = global::FerretBrowser.Properties.Resources.menu_logout;
            this.pictureBox1.Location = new System.Drawing.Point(70, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.panelLogin_Click);
            // 
            // itemPanel
            // 
            this.itemPanel.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.itemPanel.BackgroundStyle.Class = "MetroTilePanel";
            this.itemPanel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.itemPanel.ContainerControlProcessDialogKey = true;
            this.itemPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.itemPanel.DragDropSupport = true;
            this.itemPanel.ForeColor = System.Drawing.Color.Black;
            this.itemPanel.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.metroTileItem});
            this.itemPanel.Location = new System.Drawing.Point(1, 82);
            this.itemPanel.MultiLine = true;
            this.itemPanel.Name = "itemPanel";
            this.itemPanel.Size = new System.Drawing.Size(270, 241);
            this.itemPanel.TabIndex = 5;
            // 
            // metroTileItem
            // 
            this.metroTileItem.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.metroTileItem.FixedSize = new System.Drawing.Size(72, 72);
            this.metroTileItem.HotFontBold = true;
            this.metroTileItem.HotFontUnderline = true;
            this.metroTileItem.Image = ((System.Drawing.Image)(resources.GetObject("metroTileItem.Image")));
            this.metroTileItem.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.metroTileItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.metroTileItem.Name = "metroTileItem";
            this.metroTileItem.Text = "清理";
            this.metroTileItem.Tooltip = "清理";
            this.metroTileItem.MouseEnter += new System.EventHandler(this.metroTileItem_MouseEnter);
            this.metroTileItem.MouseLeave += new System.EventHandler(this.metroTileItem_MouseLeave);
            // 
            // menuPanel
            // 
            this.menuPanel.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.menuPanel.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.menuPanel.BackgroundStyle.BackColorGradientAngle = 60;
            this.menuPanel.BackgroundStyle.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Linear;
            this.menuPanel.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.menuPanel.BackgroundStyle.Class = "ItemPanel";
            this.menuPanel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.menuPanel.ContainerControlProcessDialogKey = true;
            this.menuPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.menuPanel.DragDropSupport = true;
            this.menuPanel.ForeColor = System.Drawing.Color.Black;
            this.menuPanel.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.menuItemPageZoom,
            this.menuItemPageSearch,
            this.menuItemDefaultBrowser,
            this.menuItemDevTools,
            this.menuItemFeeds,
            this.menuItemHelps,
            this.btnCheckNewVersion});
            this.menuPanel.ItemSpacing = 4;
            this.menuPanel.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.menuPanel.Location = new System.Drawing.Point(1, 323);
            this.menuPanel.Name = "menuPanel";
            this.menuPanel.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.menuPanel.Size = new System.Drawing.Size(270, 211);
            this.menuPanel.TabIndex = 16;
            this.menuPanel.Text = "itemPanel1";
            // 
            // menuItemPageZoom
            // 
            this.menuItemPageZoom.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuItemPageZoom.FixedSize = new System.Drawing.Size(0, 32);
            this.menuItemPageZoom.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.menuItemPageZoom.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.menuItemPageZoom.Name = "menuItemPageZoom";
            this.menuItemPageZoom.Symbol = "\uF00E";
            this.menuItemPageZoom.SymbolSize = 12F;
            this.menuItemPageZoom.Text = "网页缩放(&Z)";
            this.menuItemPageZoom.Click += new System.EventHandler(this.menuItemPageZoom_Click);
            this.menuItemPageZoom.MouseEnter += new System.EventHandler(this.defaultMenuItem_MouseEnter);
            this.menuItemPageZoom.MouseLeave += new System.EventHandler(this.defaultMenuItem_MouseLeave);
            // 
            // menuItemPageSearch
            // 
            this.menuItemPageSearch.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuItemPageSearch.FixedSize = new System.Drawing.Size(0, 32);
            this.menuItemPageSearch.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.menuItemPageSearch.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.menuItemPageSearch.Name = "menuItemPageSearch";
            this.menuItemPageSearch.Symbol = "\uF002";
            this.menuItemPageSearch.SymbolSize = 12F;
            this.menuItemPageSearch.Text = "页内搜索(F3)";
            this.menuItemPageSearch.Click += new System.EventHandler(this.menuItemPageSearch_Click);
            // 
            // menuItemDefaultBrowser
            // 
            this.menuItemDefaultBrowser.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuItemDefaultBrowser.FixedSize = new System.Drawing.Size(0, 32);
            this.menuItemDefaultBrowser.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.menuItemDefaultBrowser.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.menuItemDefaultBrowser.Name = "menuItemDefaultBrowser";
            this.menuItemDefaultBrowser.Symbol = "\uF004";
            this.menuItemDefaultBrowser.SymbolSize = 12F;
            this.menuItemDefaultBrowser.Text = "设为默认浏览器(&D)";
            this.menuItemDefaultBrowser.Click += new System.EventHandler(this.menuItemDefaultBrowser_Click);
            // 
            // menuItemDevTools
            // 
            this.menuItemDevTools.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuItemDevTools.FixedSize = new System.Drawing.Size(0, 32);
            this.menuItemDevTools.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.menuItemDevTools.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.menuItemDevTools.Name = "menuItemDevTools";
            this.menuItemDevTools.Symbol = "\uF0AD";
            this.menuItemDevTools.SymbolSize = 12F;
            this.menuItemDevTools.Text = "开发者工具(&D)";
            this.menuItemDevTools.Click += new System.EventHandler(this.menuItemDevTools_Click);
            // 
            // menuItemFeeds
            // 
            this.menuItemFeeds.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuItemFeeds.FixedSize = new System.Drawing.Size(0, 32);
            this.menuItemFeeds.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.menuItemFeeds.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.menuItemFeeds.Name = "menuItemFeeds";
            this.menuItemFeeds.Symbol = "\uF075";
            this.menuItemFeeds.SymbolSize = 12F;
            this.menuItemFeeds.Text = "反馈建议(&F)";
            this.menuItemFeeds.Click += new System.EventHandler(this.menuItemFeeds_Click);
            // 
            // menuItemHelps
            // 
            this.menuItemHelps.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.menuItemHelps.FixedSize = new System.Drawing.Size(0, 32);
            this.menuItemHelps.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.menuItemHelps.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.menuItemHelps.Name = "menuItemHelps";
            this.menuItemHelps.Symbol = "\uF059";
            this.menuItemHelps.SymbolColor = System.Drawing.Color.Chocolate;
            this.menuItemHelps.SymbolSize = 12F;
            this.menuItemHelps.Text = "帮助(&H) F1";
            this.menuItemHelps.Click += new System.EventHandler(this.menuItemHelps_Click);
            // 
            // btnCheckNewVersion
            // 
            this.btnCheckNewVersion.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCheckNewVersion.FixedSize = new System.Drawing.Size(0, 32);
            this.btnCheckNewVersion.HotForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.btnCheckNewVersion.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Underline;
            this.btnCheckNewVersion.Name = "btnCheckNewVersion";
            this.btnCheckNewVersion.Symbol = "\uF021";
            this.btnCheckNewVersion.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.btnCheckNewVersion.SymbolSize = 12F;
            this.btnCheckNewVersion.Text = "检查新版本(&C)";
            this.btnCheckNewVersion.Click += new System.EventHandler(this.btnCheckNewVersion_Click);
            // 
            // frmMainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 538);
            this.Controls.Add(this.menuPanel);
            this.Controls.Add(this.itemPanel);
            this.Controls.Add(this.panelLogin);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "frmMainMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "里讯主菜单";
            this.Deactivate += new System.EventHandler(this.frmMainMenu_Deactivate);
            this.Load += new System.EventHandler(this.frmMainMenu_Load);
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelLogin;
        private DevComponents.DotNetBar.ItemPanel itemPanel;
        private DevComponents.DotNetBar.ButtonItem metroTileItem;
        private DevComponents.DotNetBar.LabelX lblState;
        private DevComponents.DotNetBar.LabelX lblUser;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.ItemPanel menuPanel;
        private DevComponents.DotNetBar.ButtonItem menuItemPageZoom;
        private DevComponents.DotNetBar.ButtonItem menuItemPageSearch;
        private DevComponents.DotNetBar.ButtonItem menuItemDefaultBrowser;
        private DevComponents.DotNetBar.ButtonItem menuItemDevTools;
        private DevComponents.DotNetBar.ButtonItem menuItemFeeds;
        private DevComponents.DotNetBar.ButtonItem menuItemHelps;
        private DevComponents.DotNetBar.ButtonItem btnCheckNewVersion;
    }
}
