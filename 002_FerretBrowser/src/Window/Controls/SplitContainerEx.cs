/*
 * Splits a tab's area into the page browser in Panel1 and, on demand, a developer-tools panel in
 * Panel2, which starts collapsed. ShowDevTools creates the ControlPanel once, expands Panel2 and
 * asks the resolved browser to show its tools. SetDevToolBrowser passes the tools browser to that
 * panel if it exists. CloseDevTools closes the tools, collapses Panel2 and disposes the panel.
 * Both show and close raise OnShowDevTools with the new state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using FerretBrowser.Common;

namespace FerretBrowser.Controls
{
    /// <summary>
    /// 标签页的浏览器容器: 左边(Panel1)是网页, 打开开发者工具时右边(Panel2)放工具面板
    /// </summary>
    public class SplitContainerEx : SplitContainer
    {
        public delegate void OnShowDevToolsHandler(SplitContainerEx splitContainer, bool show);
        public event OnShowDevToolsHandler OnShowDevTools;

        private ChromiumWebBrowser webBrowser;
        private IBrowser browser;
        private ControlPanel devToolPanel;

        public SplitContainerEx()
        {
            Panel2Collapsed = true;
        }

        public SuperTabItem AttachedControl { get; set; }

        public void SetWebBrowser(ChromiumWebBrowser webBrowser)
        {
            this.webBrowser = webBrowser;
            webBrowser.Dock = DockStyle.Fill;
            Panel1.Controls.Add(webBrowser);
        }

        public void SetBrowser(IBrowser browser)
        {
            this.browser = browser;
        }

        public void SetDevToolBrowser(IBrowser browser)
        {
            devToolPanel?.SetBrowser(browser);
        }

        // OnAfterCreated 绑定的浏览器; 弹出窗口的控件取它自己绑定的那个
        private IBrowser Browser
        {
            get
            {
                // The browser given to SetBrowser is used while it is alive. Otherwise the browser
                // comes from the control, read through the popup type when the control is one.
                if (browser != null && !browser.IsDisposed)
                {
                    return browser;
                }
                return (webBrowser as ChromiumWebBrowserPopup)?.GetBrowserEx() ?? webBrowser?.GetBrowserEx();
            }
        }

        public bool HasDevTools()
        {
            return devToolPanel != null;
        }

        // x, y: 网页中要检查的元素位置 (CefSharp 替身的 ShowDevTools 不接收位置)
        public void ShowDevTools(int x = 0, int y = 0)
        {
            var b = Browser;
            // With no browser, no panel is created and no event is raised.
            if (b == null) return;
            if (devToolPanel == null)
            {
                devToolPanel = new ControlPanel(IntPtr.Zero)
                {
                    Dock = DockStyle.Fill,
                    Name = Constants.DevToolContainerName,
                    BackColor = Color.White
                };
                Panel2.Controls.Add(devToolPanel);
                Panel2Collapsed = false;
                // The splitter moves only when the width leaves room for both minimum panel sizes,
                // because an out-of-range SplitterDistance throws. For example, at width 1000
                // Panel1 gets 600 pixels.
                if (Width > Panel1MinSize + Panel2MinSize + SplitterWidth)
                    SplitterDistance = Math.Max(Panel1MinSize, Width * 3 / 5);
            }
            b.ShowDevTools();
            OnShowDevTools?.Invoke(this, true);
        }

        public void CloseDevTools()
        {
            // Without a panel this returns early, so a repeated call does nothing and raises no
            // event.
            if (devToolPanel == null) return;
            Browser?.CloseDevTools();
            Panel2Collapsed = true;
            devToolPanel.Dispose();
            devToolPanel = null;
            OnShowDevTools?.Invoke(this, false);
        }
    }
}
