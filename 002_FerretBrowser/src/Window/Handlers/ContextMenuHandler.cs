/*
 * Rebuilds the page's right-click menu from scratch each time it opens. Groups for selected text,
 * a link and an image or video come first when they apply, then the fixed page commands, then one
 * developer-tools item. A chosen item is forwarded with all its arguments to ContextMenuCommand,
 * whose result tells the browser whether the command was handled. With no subscriber the result is
 * false.
 */
using System.Windows.Forms;
using CefSharp;
using FerretBrowser.Controls;

namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 网页右键菜单: 按点中的内容(选中文字、链接、图片、视频、网页)列出浏览器自己的命令,
    /// 选中的命令经 ContextMenuCommand 交给主窗口执行(ExecMenuCommand)
    /// </summary>
    public class ContextMenuHandler : IContextMenuHandler
    {
        public delegate bool ContextMenuCommandHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        public event ContextMenuCommandHandler ContextMenuCommand;

        public ContextMenuHandler(Form form)
        {
        }

        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // Clearing drops the browser's default entries, so only the items added below appear.
            model.Clear();
            var text = parameters.SelectionText;
            if (!string.IsNullOrEmpty(text))
            {
                model.AddItem(CefMenuCommand.Copy, "复制");
                // Selected text longer than 16 characters is cut to its first 16 plus an ellipsis.
                // For example, a 20-character selection shows 16 characters and "…".
                model.AddItem(CefMenuCommand.BaiduSearch, "百度搜索“" + (text.Length > 16 ? text.Substring(0, 16) + "…" : text) + "”");
                model.AddSeparator();
            }
            if (!string.IsNullOrEmpty(parameters.LinkUrl))
            {
                model.AddItem(CefMenuCommand.CopyLink, "复制链接地址");
                model.AddItem(CefMenuCommand.SaveLinkAs, "链接另存为...");
                model.AddItem(CefMenuCommand.DownloadSave, "下载链接");
                model.AddSeparator();
            }
            // Image and video are exclusive, and other media types add no group.
            if (parameters.MediaType == ContextMenuMediaType.Image)
            {
                model.AddItem(CefMenuCommand.OpenImageInNewTab, "在新标签页中打开图片");
                model.AddItem(CefMenuCommand.SaveImageAs, "图片另存为...");
                model.AddItem(CefMenuCommand.CopyPic, "复制图片");
                model.AddItem(CefMenuCommand.CopyImageLink, "复制图片地址");
                model.AddSeparator();
            }
            else if (parameters.MediaType == ContextMenuMediaType.Video)
            {
                model.AddItem(CefMenuCommand.SaveVideoAs, "视频另存为...");
                model.AddSeparator();
            }
            model.AddItem(CefMenuCommand.Refresh, "刷新");
            model.AddItem(CefMenuCommand.Collections, "添加到收藏夹");
            model.AddItem(CefMenuCommand.CopyPicUrl, "保存网页全部图片...");
            model.AddItem(CefMenuCommand.OpenByIE, "网页另存为(IE)...");
            model.AddItem(CefMenuCommand.PrintOut, "另存为PDF...");
            model.AddSeparator();
            model.AddItem(CefMenuCommand.AutoCacheFillForm, "自动缓存/填充表单");
            model.AddItem(CefMenuCommand.ViewSource, "查看网页源代码");
            // 浏览器控件在 SplitContainerEx 的 Panel1 中
            var split = (browserControl as Control)?.Parent?.Parent as SplitContainerEx;
            // The item follows the container's state: close when a tools panel exists, open
            // otherwise.
            if (split != null && split.HasDevTools())
                model.AddItem(CefMenuCommand.CloseDevTools, "关闭开发者工具");
            else
                model.AddItem(CefMenuCommand.OpenDevTools, "检查");
        }

        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return ContextMenuCommand?.Invoke(browserControl, browser, frame, parameters, commandId, eventFlags) ?? false;
        }

        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {
        }
    }
}
