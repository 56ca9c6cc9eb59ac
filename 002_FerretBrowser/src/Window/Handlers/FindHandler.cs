/*
 * Sends only the final result of a page search to the find bar returned by FindSearchControl for
 * the reporting control.
 */
using System.Drawing;
using CefSharp;
using CefSharp.WinForms;

namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 查找回调: 把网页中查找的结果(第几个/共几个)送给该浏览器的查找栏
    /// </summary>
    public class FindHandler : IFindHandler
    {
        public void OnFindResult(IWebBrowser browserControl, IBrowser browser, int identifier, int count, Rectangle selectionRect, int activeMatchOrdinal, bool finalUpdate)
        {
            // Intermediate updates are skipped, so the bar is not refreshed repeatedly during one
            // search.
            if (finalUpdate)
                (browserControl as ChromiumWebBrowser).FindSearchControl()?.ShowResult(identifier, count, activeMatchOrdinal);
        }
    }
}
