/*
 * Paints its Text centred and word-wrapped, and repaints whenever Text is set. Each time the panel
 * becomes visible with a positive AutoHideInterval, a timer hides it after that many milliseconds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser.Controls
{
    /// <summary>
    /// 提示面板：居中显示 Text，显示后过 AutoHideInterval 毫秒自动隐藏(0 不隐藏)。
    /// </summary>
    public class TipsPanel : Panel
    {
        private readonly Timer mTimer = new Timer();

        public TipsPanel()
        {
            mTimer.Tick += (s, e) =>
            {
                // The timer is stopped before hiding, so it fires only once per showing.
                mTimer.Stop();
                Visible = false;
            };
        }

        public int AutoHideInterval { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Stopping here restarts the countdown on each show and cancels a pending hide when
            // the panel is hidden early. A zero or negative interval leaves the panel shown.
            mTimer.Stop();
            if (Visible && AutoHideInterval > 0)
            {
                mTimer.Interval = AutoHideInterval;
                mTimer.Start();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) mTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
