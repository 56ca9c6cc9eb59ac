/*
 * State for one browser tab: its tab header, browser control, split container and the three Lmr
 * parts, plus the tab's URLs, title and creation time, and the mouse hook handle, delegate and
 * last-use time for Ctrl+wheel zoom.
 */
using System;
using System.Windows.Forms;
using CefSharp.WinForms;
using DevComponents.DotNetBar;
using FerretBrowser.Controls;

namespace FerretBrowser
{
    /// <summary>
    /// 一个标签页: 标签头、浏览器控件、开发者工具分栏, 以及它的网址和鼠标钩子状态
    /// </summary>
    public class SharpTab
    {
        public bool IsOpen { get; set; }
        public ChromiumWebBrowser webBrowser { get; set; }
        public SuperTabItem Tab { get; set; }
        public SplitContainerEx SplitContainer { get; set; }
        /// <summary>
        /// Created with the tab and never replaced.
        /// </summary>
        public Lmr Lmr { get; } = new Lmr();

        public string OrigURL { get; set; }
        public string CurURL { get; set; }
        public string ErrorURL { get; set; }
        public string RefererURL { get; set; }
        public string Title { get; set; }
        public DateTime DateCreated { get; set; }

        // Ctrl+滚轮缩放用的鼠标钩子
        public IntPtr MouseHook { get; set; }
        /// <summary>
        /// Holding the delegate in a property keeps it reachable while the native hook may call it.
        /// </summary>
        public Helper.wApi.HookProc HookProc { get; set; }
        public DateTime LastUseMouseHook { get; set; }

        public bool HasDevTools
        {
            // False when there is no split container or it has been disposed, so a closed tab
            // reports no dev tools.
            get { return SplitContainer != null && !SplitContainer.IsDisposed && SplitContainer.HasDevTools(); }
        }
    }

    /// <summary>
    /// 浏览器区域的左中右三块: 浏览器、分隔条、开发者工具面板, 及开发者工具窗口句柄
    /// </summary>
    public class Lmr
    {
        public Control browser;
        public Control splitter;
        public Control panelDevTool;
        public IntPtr devToolsHandle;
    }
}
