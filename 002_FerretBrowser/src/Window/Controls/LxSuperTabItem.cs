using DevComponents.DotNetBar;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser.Controls
{
    /// <summary>
    /// 标签页：可单独隐藏关闭按钮(首页)，可用图标作标签图，文字对齐可设。
    /// </summary>
    public class LxSuperTabItem : SuperTabItem
    {
        private bool mCloseButtonVisible = true;
        private Icon mIcon;

        public bool CloseButtonVisible
        {
            get { return mCloseButtonVisible; }
            set
            {
                mCloseButtonVisible = value;
                if (view != null && view.Controls.Count > 0 && !value)
                    view.Controls[0].Visible = false;
            }
        }

        public Size FixedTabSize { get; set; }

        public eItemAlignment TextAlignment { get; set; }

        public Icon Icon
        {
            get { return mIcon; }
            set
            {
                mIcon = value;
                Image = value?.ToBitmap();
            }
        }

        protected override Control CreateView()
        {
            var view = base.CreateView();
            if (view is ButtonBase b) b.TextAlign = TextAlignment == eItemAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            if (view.Controls.Count > 0)
            {
                var close = view.Controls[0];
                close.VisibleChanged += (s, e) => { if (!mCloseButtonVisible && close.Visible) close.Visible = false; };
            }
            return view;
        }
    }
}
