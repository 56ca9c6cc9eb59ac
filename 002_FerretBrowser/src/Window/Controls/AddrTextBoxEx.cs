/*
 * Builds a borderless text box that fills the control, with a flat 24-pixel button docked on each
 * side. The ImageList setter gives the buttons their pictures, and the ToolTips setter attaches a
 * tip to the text box. The double-click handler reads IsAddrTextBox on each click, so the flag can
 * be changed at any time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser.Controls
{
    /// <summary>
    /// 带左右两个按钮的输入框(按钮图取自 ImageList 的第 0、1 张)。作地址栏时(IsAddrTextBox)双击全选。
    /// </summary>
    public class AddrTextBoxEx : UserControl
    {
        private readonly TextBox mTextBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
        private readonly Button mLeft = new Button { Dock = DockStyle.Left, Width = 24, FlatStyle = FlatStyle.Flat };
        private readonly Button mRight = new Button { Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat };
        private readonly ToolTip mToolTip = new ToolTip();
        private ImageList mImageList;
        private string mToolTips;

        public AddrTextBoxEx()
        {
            mLeft.FlatAppearance.BorderSize = mRight.FlatAppearance.BorderSize = 0;
            // The fill text box is added first, so docking lays it out last and it gets only the
            // space the two side buttons leave.
            Controls.Add(mTextBox);
            Controls.Add(mLeft);
            Controls.Add(mRight);
            mTextBox.MouseDoubleClick += (s, e) => { if (IsAddrTextBox) mTextBox.SelectAll(); };
        }

        public bool ButtonLeftVisible
        {
            get { return mLeft.Visible; }
            set { mLeft.Visible = value; }
        }
        public bool ButtonRightVisible
        {
            get { return mRight.Visible; }
            set { mRight.Visible = value; }
        }
        public bool IsAddrTextBox { get; set; }
        public string WatermarkText { get; set; }

        public ImageList ImageList
        {
            get { return mImageList; }
            set
            {
                mImageList = value;
                mLeft.ImageList = mRight.ImageList = value;
                // With a one-image list, the left button shows image 0 and the right button gets
                // -1, which means no image. A null or empty list clears both buttons.
                mLeft.ImageIndex = value != null && value.Images.Count > 0 ? 0 : -1;
                mRight.ImageIndex = value != null && value.Images.Count > 1 ? 1 : -1;
            }
        }

        public string ToolTips
        {
            get { return mToolTips; }
            set
            {
                mToolTips = value;
                mToolTip.SetToolTip(mTextBox, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The tool tip is not in Controls, so base disposal does not reach it.
            if (disposing) mToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
