/*
 * A single reused tool window whose slider, all-pages box and restore button each report zoom
 * through OnPageZoom. The mLoading flag mutes that event while the form sets its own controls.
 * This happens when the form is shown, as it reloads the saved ratio and flag from GlobalConfig,
 * and during restore.
 */
using FerretBrowser.Common;
using Helper;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser.Forms
{
    /// <summary>
    /// 网页缩放窗口(共用一个实例)：50%~400% 的滑块、"所有网页"和"恢复100%"。每次改动发出
    /// OnPageZoom(比例, 是否所有网页, 是否恢复)，比例 1.0 即 100%。失去焦点或关闭时只隐藏。
    /// </summary>
    public class frmPageZoom : Form
    {
        public delegate void OnPageZoomHandler(double percentageValue, bool isAllPage, bool IsRestore);
        public event OnPageZoomHandler OnPageZoom;

        private static frmPageZoom mInstance;
        public static frmPageZoom instance
        {
            get
            {
                // A new form is built the first time and whenever the previous one was disposed.
                // Handlers attached to OnPageZoom on the old instance do not carry over.
                if (mInstance == null || mInstance.IsDisposed)
                    mInstance = new frmPageZoom();
                return mInstance;
            }
        }

        private readonly TrackBar mTrack = new TrackBar { Minimum = 50, Maximum = 400, SmallChange = 10, LargeChange = 50, TickFrequency = 50, Value = 100, Location = new Point(8, 8), Width = 220 };
        private readonly Label mLabel = new Label { Location = new Point(232, 14), AutoSize = true };
        private readonly CheckBox mAllPage = new CheckBox { Text = "所有网页", Location = new Point(12, 56), AutoSize = true };
        private readonly Button mRestore = new Button { Text = "恢复100%", Location = new Point(180, 52), AutoSize = true };
        private bool mLoading;

        private frmPageZoom()
        {
            Text = "网页缩放";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(290, 88);
            Controls.AddRange(new Control[] { mTrack, mLabel, mAllPage, mRestore });
            mTrack.ValueChanged += (s, e) =>
            {
                // The label updates even while mLoading is set, so it always matches the slider.
                mLabel.Text = mTrack.Value + "%";
                Zoom(false);
            };
            mAllPage.CheckedChanged += (s, e) => Zoom(false);
            mRestore.Click += (s, e) =>
            {
                // The flag stops the slider move from sending a non-restore event, so a single
                // event with restore set follows.
                mLoading = true;
                mTrack.Value = 100;
                mLoading = false;
                Zoom(true);
            };
            mLabel.Text = "100%";
        }

        private void Zoom(bool restore)
        {
            // A slider value of 150 is sent as 1.5.
            if (!mLoading) OnPageZoom?.Invoke(mTrack.Value / 100.0, mAllPage.Checked, restore);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            // 显示时取上次保存的比例
            mLoading = true;
            // A saved "1.25" sets the slider to 125. Values are clamped to the slider range, so
            // "5" becomes 400.
            mTrack.Value = Math.Max(mTrack.Minimum, Math.Min(mTrack.Maximum, (int)Math.Round(GlobalConfig.ReadKey("percentageValue", "1.0").ToDouble(1.0) * 100)));
            // Any non-zero stored number checks the all-pages box.
            mAllPage.Checked = GlobalConfig.ReadKey("isAllPage", "0").ToLong() != 0;
            mLoading = false;
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Clicking anywhere outside the window hides it.
            Hide();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // A user close becomes a hide, so the shared instance survives. Other close
                // reasons, such as application exit, go ahead.
                e.Cancel = true;
                Hide();
            }
        }
    }
}
