/*
 * Builds a form that offers every eSuperTabStyle and eTabItemColor value as radio-style check
 * items and previews the choice on sample tab strips. A picked style goes to TabPages and a picked
 * color to each tab in tabColor, and each choice is then passed on through TabStyleChanged or
 * TabColorChanged. Only the constructor taking defaultStyle fills the bars, after
 * InitializeComponent has created them.
 */
using DevComponents.DotNetBar;
using System;

namespace FerretBrowser.Forms
{
    /// <summary>
    /// 标签风格界面
    /// </summary>
    public partial class frmSkin : DevComponents.DotNetBar.Controls.TabParentForm
    {
        public frmSkin()
        {
            InitializeComponent();
        }

        #region

        public delegate void TabColorChangedDelegate(eTabItemColor color);

        public delegate void TabStyleChangeDelegate(eSuperTabStyle style);

        /// <summary>
        /// 标签风格改变 事件
        /// </summary>
        public event TabStyleChangeDelegate TabStyleChanged;

        /// <summary>
        /// 标签颜色改变 事件
        /// </summary>
        public event TabColorChangedDelegate TabColorChanged;
        #endregion

        public frmSkin(string defaultStyle = null)
        {
            InitializeComponent();
            InitTabStyle(defaultStyle);
            InitTabColor();
        }

        /// <summary>
        /// 添加风格项 
        /// </summary>
        /// <param name="defaultStyle">默认选中</param>
        private void InitTabStyle(string defaultStyle = null)
        {
            var index = 0;
            var styles = Enum.GetNames(typeof(eSuperTabStyle));
            barStyle.Items.Clear();
            foreach (string style in styles)
            {
                // Pre-increment numbers the labels from 1, so the first style reads "样式1".
                var name = "样式" + (++index);
                // The enum name becomes the item's Name, which Item_CheckedChanged parses back, so
                // it must stay the exact enum name.
                var item = new CheckBoxItem(style, name);
                item.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                item.Tag = style;
                // A null defaultStyle matches no name, leaving every item unchecked.
                item.Checked = style == defaultStyle;
                barStyle.Items.Add(item);
                // Subscribing after Checked is set keeps the initial check from raising
                // TabStyleChanged.
                item.CheckedChanged += Item_CheckedChanged;
                item.Text = item.Checked ? "缺省样式" : name;
            }
        }

        /// <summary>
        /// 添加颜色项
        /// </summary>
        /// <param name="defaultColor"></param>
        private void InitTabColor(eTabItemColor defaultColor = eTabItemColor.Default)
        {
            var colors = Enum.GetNames(typeof(eTabItemColor));
            barColor.Items.Clear();
            barColor.DockLine = 2;
            foreach (string color in colors)
            {
                var item = new CheckBoxItem(color, color);
                item.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
                item.Tag = color;
                // InitTabColor is called without an argument, so the Default item starts checked.
                item.Checked = color == defaultColor.ToString();
                barColor.Items.Add(item);
                item.CheckedChanged += ItemColor_CheckedChanged;

            }
        }

        private void ItemColor_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            // NewChecked is the item just checked; its Name was set to an eTabItemColor name.
            var name = e.NewChecked.Name;
            tabColor.BeginUpdate();
            var color = (eTabItemColor)Enum.Parse(typeof(eTabItemColor), name);
            foreach (var item in tabColor.Tabs)
            {
                var tab = item as SuperTabItem;
                if (tab != null)
                {
                    // Clearing the tab's own colors first lets PredefinedColor take effect.
                    tab.ResetTabColor();
                    tab.PredefinedColor = color;
                }
            }
            tabColor.ResetTabStripColor();
            tabColor.EndUpdate();
            // The null-conditional call makes a missing subscriber harmless.
            TabColorChanged?.Invoke(color);

        }

        private void Item_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            var name = e.NewChecked.Name;
            // Enum.Parse succeeds because every Name came from Enum.GetNames of this type.
            var style = (eSuperTabStyle)Enum.Parse(typeof(eSuperTabStyle), name);
            TabPages.TabStyle = style;
            TabStyleChanged?.Invoke(style);

        }

    }
}
