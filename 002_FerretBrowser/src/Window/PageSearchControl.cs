/*
 * Find bar placed over a ChromiumWebBrowser. The constructor builds a text box, a result label and
 * three buttons, attaches the bar to the browser control and opens it. Typing starts a new find,
 * while Enter and the arrow buttons continue the current one. CEF's FindHandler reports counts to
 * ShowResult, which ignores reports for any identifier other than the current id. CloseSearch
 * stops finding, clears the label and hides the bar without removing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Helper;

namespace FerretBrowser
{
    /// <summary>
    /// 页面查找栏: 挂在浏览器控件右上角, 通过 IBrowser.Find 在网页中查找, 结果由 FindHandler 送回
    /// </summary>
    public class PageSearchControl : UserControl
    {
        private readonly ChromiumWebBrowser webBrowser;
        private readonly IBrowser browser;
        private readonly TextBox textSearch = new TextBox { Location = new Point(4, 4), Width = 150 };
        private readonly Label lblResult = new Label { Location = new Point(158, 7), Width = 56, ForeColor = Color.Gray };
        /// <summary>
        /// Find identifier; passed to every Find call, checked in ShowResult and replaced by each
        /// OpenSearch.
        /// </summary>
        private int id;

        public PageSearchControl(ChromiumWebBrowser webBrowser, IBrowser browser, int id)
        {
            this.webBrowser = webBrowser;
            this.browser = browser;
            Size = new Size(296, 30);
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(textSearch);
            Controls.Add(lblResult);
            AddButton("▲", 216, (s, e) => Find(false, true));
            AddButton("▼", 242, (s, e) => Find(true, true));
            AddButton("✕", 268, (s, e) => CloseSearch());
            textSearch.TextChanged += (s, e) => Find(true, false);
            textSearch.KeyDown += TextSearch_KeyDown;
            // Placed 20 pixels left of the browser's right edge and clamped at 0 for narrow
            // browsers. The right anchor keeps it there on resize.
            Location = new Point(Math.Max(0, webBrowser.ClientSize.Width - Width - 20), 0);
            webBrowser.Controls.Add(this);
            // Runs after the bar is added to the browser, so Focus and BringToFront act on a
            // control that is already placed.
            OpenSearch(id);
        }

        private void AddButton(string text, int x, EventHandler click)
        {
            var btn = new Button { Text = text, Location = new Point(x, 2), Size = new Size(24, 24), FlatStyle = FlatStyle.Flat };
            btn.FlatAppearance.BorderSize = 0;
            btn.Click += click;
            Controls.Add(btn);
        }

        private IBrowser Browser
        {
            // Uses the given browser while it is alive, otherwise asks the control. The result can
            // be null, so callers check it.
            get { return browser != null && !browser.IsDisposed ? browser : webBrowser.GetBrowserEx(); }
        }

        public void OpenSearch(int id)
        {
            this.id = id;
            Visible = true;
            BringToFront();
            textSearch.Focus();
            textSearch.SelectAll();
            // Reopening with text already in the box runs a fresh find instead of continuing.
            if (textSearch.Text.Length > 0) Find(true, false);
        }

        public void CloseSearch()
        {
            Browser?.StopFinding(true);
            lblResult.Text = "";
            Visible = false;
        }

        // findNext: 继续上一次查找(下一个/上一个); 否则按新文字重新查找
        private void Find(bool forward, bool findNext)
        {
            var b = Browser;
            if (b == null) return;
            // Clearing the text stops finding and clears the label instead of searching for "".
            if (textSearch.Text.Length == 0)
            {
                b.StopFinding(true);
                lblResult.Text = "";
                return;
            }
            // matchCase is false, so the search ignores case.
            b.Find(id, textSearch.Text, forward, false, findNext);
        }

        private void TextSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches forward and Shift+Enter searches backward.
            if (e.KeyCode == Keys.Enter)
                Find(!e.Shift, true);
            else if (e.KeyCode == Keys.Escape)
                CloseSearch();
            else
                return;
            // Only Enter and Escape reach this line; suppressing the key press keeps it from also
            // acting on the text box.
            e.Handled = e.SuppressKeyPress = true;
        }

        // 由 FindHandler 调用(可能不在界面线程)
        public void ShowResult(int identifier, int count, int activeMatchOrdinal)
        {
            if (IsDisposed || identifier != id) return;
            // A count of 0 shows "无结果"; otherwise, for example, ordinal 2 of 5 shows "2/5".
            this.InvokeEx(() => lblResult.Text = count == 0 ? "无结果" : activeMatchOrdinal + "/" + count);
        }
    }
}
