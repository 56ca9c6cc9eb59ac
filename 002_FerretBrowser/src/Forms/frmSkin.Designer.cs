namespace FerretBrowser.Forms
{
    partial class frmSkin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TabPages = new DevComponents.DotNetBar.SuperTabStrip();
            this.stiHome = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem1 = new DevComponents.DotNetBar.SuperTabItem();
            this.barStyle = new DevComponents.DotNetBar.Bar();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.checkBoxItem1 = new DevComponents.DotNetBar.CheckBoxItem();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.groupPanelColor = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.barColor = new DevComponents.DotNetBar.Bar();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.checkBoxItem2 = new DevComponents.DotNetBar.CheckBoxItem();
            this.tabColor = new DevComponents.DotNetBar.SuperTabStrip();
            this.superTabItem2 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem3 = new DevComponents.DotNetBar.SuperTabItem();
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.checkBoxItem3 = new DevComponents.DotNetBar.CheckBoxItem();
            this.superTabStrip1 = new DevComponents.DotNetBar.SuperTabStrip();
            this.superTabItem4 = new DevComponents.DotNetBar.SuperTabItem();
            this.superTabItem5 = new DevComponents.DotNetBar.SuperTabItem();
            ((System.ComponentModel.ISupportInitialize)(this.TabPages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barStyle)).BeginInit();
            this.groupPanelColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabColor)).BeginInit();
            this.groupPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.superTabStrip1)).BeginInit();
            this.SuspendLayout();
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
            // 
            // 
            // 
            this.TabPages.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.TabPages.ControlBox.MenuBox.Name = "";
            // 
            // 
            // 
            this.TabPages.ControlBox.Name = "";
            this.TabPages.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.TabPages.ControlBox.MenuBox,
            this.TabPages.ControlBox.CloseBox});
            this.TabPages.ForeColor = System.Drawing.Color.Black;
            this.TabPages.Location = new System.Drawing.Point(37, 95);
            this.TabPages.Name = "TabPages";
            this.TabPages.ReorderTabsEnabled = true;
            this.TabPages.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.TabPages.SelectedTabIndex = 0;
            this.TabPages.Size = new System.Drawing.Size(526, 28);
            this.TabPages.TabCloseButtonHot = null;
            this.TabPages.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TabPages.TabIndex = 0;
            this.TabPages.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.stiHome,
            this.superTabItem1});
            this.TabPages.Text = "TabPages";
            // 
            // 
            // 
            this.stiHome.GlobalItem = false;
            this.stiHome.Name = "stiHome";
            this.stiHome.Text = "样式展示";
            // 
            // 
            // 
            this.superTabItem1.GlobalItem = false;
            this.superTabItem1.Name = "superTabItem1";
            this.superTabItem1.Text = "样式展示(二)";
            // 
            // barStyle
            // 
            this.barStyle.AntiAlias = true;
            this.barStyle.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
            this.barStyle.IsMaximized = false;
            this.barStyle.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1,
            this.buttonItem2,
            this.checkBoxItem1});
            this.barStyle.Location = new System.Drawing.Point(37, 52);
            this.barStyle.Name = "barStyle";
            this.barStyle.Size = new System.Drawing.Size(526, 26);
            this.barStyle.Stretch = true;
            this.barStyle.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.barStyle.TabIndex = 1;
            this.barStyle.TabStop = false;
            this.barStyle.Text = "bar1";
            // 
            // buttonItem1
            // 
            this.buttonItem1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem1.Checked = true;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.OptionGroup = "TabStyle";
            this.buttonItem1.Text = "buttonItem1";
            // 
            // buttonItem2
            // 
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.Text = "buttonItem2";
            // 
            // checkBoxItem1
            // 
            this.checkBoxItem1.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxItem1.Name = "checkBoxItem1";
            this.checkBoxItem1.Text = "checkBoxItem1";
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            this.labelX1.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.ForeColor = System.Drawing.Color.Black;
            this.labelX1.Location = new System.Drawing.Point(37, 34);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(99, 18);
            this.labelX1.TabIndex = 2;
            this.labelX1.Text = "请选择标签样式:";
            // 
            // groupPanelColor
            // 
            this.groupPanelColor.BackColor = System.Drawing.Color.White;
            this.groupPanelColor.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelColor.Controls.Add(this.barColor);
            this.groupPanelColor.Controls.Add(this.tabColor);
            this.groupPanelColor.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanelColor.Location = new System.Drawing.Point(22, 162);
            this.groupPanelColor.Name = "groupPanelColor";
            this.groupPanelColor.Size = new System.Drawing.Size(561, 218);
            // 
            // 
            // 
            this.groupPanelColor.Style.BackColor = System.Drawing.Color.White;
            this.groupPanelColor.Style.BackColor2 = System.Drawing.Color.White;
            this.groupPanelColor.Style.BackColorGradientAngle = 90;
            this.groupPanelColor.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelColor.Style.BorderBottomWidth = 1;
            this.groupPanelColor.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelColor.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelColor.Style.BorderLeftWidth = 1;
            this.groupPanelColor.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelColor.Style.BorderRightWidth = 1;
            this.groupPanelColor.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelColor.Style.BorderTopWidth = 1;
            this.groupPanelColor.Style.CornerDiameter = 4;
            this.groupPanelColor.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelColor.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelColor.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.groupPanelColor.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.groupPanelColor.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelColor.TabIndex = 6;
            this.groupPanelColor.Text = "请选择标签颜色:";
            // 
            // barColor
            // 
            this.barColor.AccessibleDescription = "bar1 (barColor)";
            this.barColor.AccessibleName = "bar1";
            this.barColor.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.barColor.AntiAlias = true;
            this.barColor.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.barColor.IsMaximized = false;
            this.barColor.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem3,
            this.buttonItem4,
            this.checkBoxItem2});
            this.barColor.Location = new System.Drawing.Point(11, 16);
            this.barColor.Name = "barColor";
            this.barColor.Size = new System.Drawing.Size(526, 25);
            this.barColor.Stretch = true;
            this.barColor.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.barColor.TabIndex = 5;
            this.barColor.TabStop = false;
            this.barColor.Text = "bar1";
            this.barColor.WrapItemsDock = true;
            // 
            // buttonItem3
            // 
            this.buttonItem3.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem3.Checked = true;
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.OptionGroup = "TabStyle";
            this.buttonItem3.Text = "buttonItem1";
            // 
            // buttonItem4
            // 
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Text = "buttonItem2";
            // 
            // checkBoxItem2
            // 
            this.checkBoxItem2.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxItem2.Name = "checkBoxItem2";
            this.checkBoxItem2.Text = "checkBoxItem1";
            // 
            // tabColor
            // 
            this.tabColor.ForeColor = System.Drawing.Color.Black;
            this.tabColor.AutoSelectAttachedControl = false;
            this.tabColor.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.tabColor.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tabColor.ContainerControlProcessDialogKey = true;
            // 
            // 
            // 
            this.tabColor.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.tabColor.ControlBox.MenuBox.Name = "";
            // 
            // 
            // 
            this.tabColor.ControlBox.Name = "";
            this.tabColor.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.tabColor.ControlBox.MenuBox,
            this.tabColor.ControlBox.CloseBox});
            this.tabColor.Location = new System.Drawing.Point(11, 146);
            this.tabColor.Name = "tabColor";
            this.tabColor.ReorderTabsEnabled = true;
            this.tabColor.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.tabColor.SelectedTabIndex = 0;
            this.tabColor.Size = new System.Drawing.Size(526, 28);
            this.tabColor.TabCloseButtonHot = null;
            this.tabColor.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabColor.TabIndex = 4;
            this.tabColor.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem2,
            this.superTabItem3});
            this.tabColor.Text = "superTabStrip1";
            // 
            // 
            // 
            this.superTabItem2.GlobalItem = false;
            this.superTabItem2.Name = "superTabItem2";
            this.superTabItem2.Text = "颜色展示";
            // 
            // 
            // 
            this.superTabItem3.GlobalItem = false;
            this.superTabItem3.Name = "superTabItem3";
            this.superTabItem3.Text = "颜色展示(二)";
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = System.Drawing.Color.White;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.bar1);
            this.groupPanel1.Controls.Add(this.superTabStrip1);
            this.groupPanel1.DisabledBackColor = System.Drawing.Color.Empty;
            this.groupPanel1.Location = new System.Drawing.Point(22, 395);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(561, 218);
            // 
            // 
            // 
            this.groupPanel1.Style.BackColor = System.Drawing.Color.White;
            this.groupPanel1.Style.BackColor2 = System.Drawing.Color.White;
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.TabIndex = 7;
            this.groupPanel1.Text = "请选择背景颜色:";
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "bar1 (barColor)";
            this.bar1.AccessibleName = "bar1";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar1.AntiAlias = true;
            this.bar1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem5,
            this.buttonItem6,
            this.checkBoxItem3});
            this.bar1.Location = new System.Drawing.Point(11, 16);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(526, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.bar1.TabIndex = 5;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            this.bar1.WrapItemsDock = true;
            // 
            // buttonItem5
            // 
            this.buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.Checked = true;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.OptionGroup = "TabStyle";
            this.buttonItem5.Text = "buttonItem1";
            // 
            // buttonItem6
            // 
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Text = "buttonItem2";
            // 
            // checkBoxItem3
            // 
            this.checkBoxItem3.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxItem3.Name = "checkBoxItem3";
            this.checkBoxItem3.Text = "checkBoxItem1";
            // 
            // superTabStrip1
            // 
            this.superTabStrip1.ForeColor = System.Drawing.Color.Black;
            this.superTabStrip1.AutoSelectAttachedControl = false;
            this.superTabStrip1.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.superTabStrip1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.superTabStrip1.ContainerControlProcessDialogKey = true;
            // 
            // 
            // 
            this.superTabStrip1.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.superTabStrip1.ControlBox.MenuBox.Name = "";
            // 
            // 
            // 
            this.superTabStrip1.ControlBox.Name = "";
            this.superTabStrip1.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabStrip1.ControlBox.MenuBox,
            this.superTabStrip1.ControlBox.CloseBox});
            this.superTabStrip1.Location = new System.Drawing.Point(11, 146);
            this.superTabStrip1.Name = "superTabStrip1";
            this.superTabStrip1.ReorderTabsEnabled = true;
            this.superTabStrip1.SelectedTabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.superTabStrip1.SelectedTabIndex = 0;
            this.superTabStrip1.Size = new System.Drawing.Size(526, 28);
            this.superTabStrip1.TabCloseButtonHot = null;
            this.superTabStrip1.TabFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.superTabStrip1.TabIndex = 4;
            this.superTabStrip1.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.superTabItem4,
            this.superTabItem5});
            this.superTabStrip1.Text = "superTabStrip1";
            // 
            // 
            // 
            this.superTabItem4.GlobalItem = false;
            this.superTabItem4.Name = "superTabItem4";
            this.superTabItem4.Text = "背景颜色展示";
            // 
            // 
            // 
            this.superTabItem5.GlobalItem = false;
            this.superTabItem5.Name = "superTabItem5";
            this.superTabItem5.Text = "背景颜色展示(二)";
            // 
            // frmSkin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1491, 810);
            this.Controls.Add(this.groupPanel1);
            this.Controls.Add(this.groupPanelColor);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.barStyle);
            this.Controls.Add(this.TabPages);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "frmSkin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DotNetBar Tabbed App Form";
            ((System.ComponentModel.ISupportInitialize)(this.TabPages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barStyle)).EndInit();
            this.groupPanelColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabColor)).EndInit();
            this.groupPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.superTabStrip1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private DevComponents.DotNetBar.SuperTabStrip TabPages;
        private DevComponents.DotNetBar.SuperTabItem stiHome;
        private DevComponents.DotNetBar.Bar barStyle;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem1;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.SuperTabItem superTabItem1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelColor;
        private DevComponents.DotNetBar.Bar barColor;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem2;
        private DevComponents.DotNetBar.SuperTabStrip tabColor;
        private DevComponents.DotNetBar.SuperTabItem superTabItem2;
        private DevComponents.DotNetBar.SuperTabItem superTabItem3;
        private DevComponents.DotNetBar.SuperTabStrip superTabStrip1;
        private DevComponents.DotNetBar.SuperTabItem superTabItem4;
        private DevComponents.DotNetBar.SuperTabItem superTabItem5;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.CheckBoxItem checkBoxItem3;
    }
}
