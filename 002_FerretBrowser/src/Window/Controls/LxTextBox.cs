/*
 * Puts a single TextBoxItem on a bar that fills the control and exposes the item's inner TextBox,
 * watermark, text and font height. Each time the bar resizes, the item's width is recomputed from
 * the bar's client width.
 */
using DevComponents.DotNetBar;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser.Controls
{
    /// <summary>
    /// 工具栏里的输入框：一个 Bar(barTextBox) 上放一个 TextBoxItem(textBoxItem)，输入框随控件宽度伸缩。
    /// </summary>
    public class LxTextBox : UserControl
    {
        public Bar barTextBox { get; } = new Bar { Dock = DockStyle.Fill };
        public TextBoxItem textBoxItem { get; } = new TextBoxItem("textBoxItem", "");
        public TextBox TextBox
        {
            get { return textBoxItem.TextBox; }
        }

        public LxTextBox()
        {
            barTextBox.Items.Add(textBoxItem);
            Controls.Add(barTextBox);
            TextBox.BorderStyle = BorderStyle.None;
            // The width is the client width minus the left and right padding minus 2, with a floor
            // of 10. For example, a 200-pixel bar with 4 pixels of padding on each side gives 190.
            barTextBox.Resize += (s, e) => textBoxItem.TextBoxWidth = Math.Max(10, barTextBox.ClientSize.Width - barTextBox.PaddingLeft - barTextBox.PaddingRight - 2);
        }

        public string WatermarkText
        {
            get { return textBoxItem.WatermarkText; }
            set { textBoxItem.WatermarkText = value; }
        }

        /// <summary>
        /// 文字高度(像素)。
        /// </summary>
        public int TextHeight
        {
            get { return (int)TextBox.Font.GetHeight(); }
            // The new font uses the Regular style, so any bold or italic is dropped.
            set { TextBox.Font = new Font(TextBox.Font.FontFamily, value, GraphicsUnit.Pixel); }
        }

        public override string Text
        {
            get { return TextBox.Text; }
            set { TextBox.Text = value; }
        }
    }
}
