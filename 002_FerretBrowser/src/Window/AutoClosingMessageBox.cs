/*
 * Builds a message-box-like dialog by hand. The buttons value becomes an array of results, each
 * shown as a labelled button, and a timer started on Shown closes the modal form when it fires.
 * The timedOut flag, set only in the tick handler, decides whether the caller gets timeoutResult
 * or the clicked button's result. The form and the timer are both disposed when Show returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser
{
    /// <summary>
    /// 像 MessageBox 一样问一句, 过了 timeout 毫秒没人点就自己关掉, 返回 timeoutResult。
    /// </summary>
    public static class AutoClosingMessageBox
    {
        public static DialogResult Show(string text, string caption, int timeout, MessageBoxButtons buttons = MessageBoxButtons.OK,
            DialogResult timeoutResult = DialogResult.None, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    results = new[] { DialogResult.OK, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.YesNo:
                    results = new[] { DialogResult.Yes, DialogResult.No };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.RetryCancel:
                    results = new[] { DialogResult.Retry, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    break;
                // MessageBoxButtons.OK and any value not listed above give a single OK button.
                default:
                    results = new[] { DialogResult.OK };
                    break;
            }
            // Indexed by the numeric value of DialogResult, so position i must hold the label for
            // result i. For example, Cancel (2) maps to "取消", and index 0 (None) is unused.
            var names = new[] { "", "确定", "取消", "中止", "重试", "忽略", "是", "否" };
            Icon image;
            switch (icon)
            {
                case MessageBoxIcon.Question:
                    image = SystemIcons.Question;
                    break;
                case MessageBoxIcon.Information:
                    image = SystemIcons.Information;
                    break;
                case MessageBoxIcon.Warning:
                    image = SystemIcons.Warning;
                    break;
                case MessageBoxIcon.Error:
                    image = SystemIcons.Error;
                    break;
                default:
                    image = null;
                    break;
            }
            bool timedOut = false;
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                ShowInTaskbar = false, TopMost = true, StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(12) })
            using (var timer = new Timer { Interval = Math.Max(1, timeout) })
            {
                var table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
                if (image != null)
                    table.Controls.Add(new PictureBox { Image = image.ToBitmap(), Size = new Size(32, 32) }, 0, 0);
                table.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(400, 0), Margin = new Padding(8) }, 1, 0);
                var bar = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                // Buttons are added in reverse into a right-to-left flow, so they appear left to
                // right in the array's order, e.g. Yes, No, Cancel.
                for (int i = results.Length - 1; i >= 0; i--)
                    bar.Controls.Add(new Button { Text = names[(int)results[i]], DialogResult = results[i] });
                table.Controls.Add(bar, 0, 1);
                table.SetColumnSpan(bar, 2);
                form.Controls.Add(table);
                // The last control added is results[0], so Enter presses the first button, such as
                // Yes or OK.
                form.AcceptButton = (IButtonControl)bar.Controls[bar.Controls.Count - 1];
                timer.Tick += (s, e) =>
                {
                    timedOut = true;
                    form.Close();
                };
                // Starting on Shown means the countdown only runs once the dialog is on screen.
                form.Shown += (s, e) => timer.Start();
                // A modal form closed from code returns Cancel here, which is why the flag, not
                // this value, signals a timeout.
                var result = form.ShowDialog();
                return timedOut ? timeoutResult : result;
            }
        }
    }
}
