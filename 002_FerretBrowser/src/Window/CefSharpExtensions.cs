/*
 * Maps between WinForms browser controls and CEF browser objects. A browser's host window handle
 * is resolved to the WinForms control containing it, and that control's type tells an ordinary
 * page, a popup and developer tools apart. Lookups that can fail on a closed browser catch
 * exceptions and return null or false. Also includes small helpers for the find bar, for CefState,
 * and for reading a control property by name through reflection.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace FerretBrowser
{
    /// <summary>
    /// 浏览器控件与 IBrowser 之间的查找: 一个 IBrowser 的窗口是承载它的控件的子窗口
    /// </summary>
    public static class CefSharpExtensions
    {
        // 尚未创建或已释放时为 null
        public static IBrowser GetBrowserEx(this ChromiumWebBrowser webBrowser)
        {
            // Guarded because there is no underlying browser before initialization or after
            // disposal.
            if (webBrowser == null || webBrowser.IsDisposed || !webBrowser.IsBrowserInitialized) return null;
            return webBrowser.GetBrowser();
        }

        // 承载该浏览器窗口的控件: 普通网页是 ChromiumWebBrowser, 弹出窗口是 ChromiumWebBrowserPopup, 开发者工具是 ControlPanel
        public static Control container(this IBrowser browser)
        {
            try
            {
                IntPtr hWnd = browser?.GetHost()?.GetWindowHandle() ?? IntPtr.Zero;
                // FromChildHandle walks up from the CEF window to the nearest window that belongs
                // to a WinForms control.
                return hWnd == IntPtr.Zero ? null : Control.FromChildHandle(hWnd);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ChromiumWebBrowser GetWebBrowser(this IBrowser browser)
        {
            return browser.container() as ChromiumWebBrowser;
        }

        public static bool IsPopupBrowser(this IBrowser browser, out ChromiumWebBrowserPopup popup)
        {
            popup = browser.container() as ChromiumWebBrowserPopup;
            // Requires all three: a non-null browser, CEF's own popup flag, and a popup control as
            // host. popup is assigned even when the result is false.
            return browser != null && browser.IsPopup && popup != null;
        }

        public static bool IsDevToolsWindow(this IBrowser browser)
        {
            try
            {
                var url = browser?.MainFrame?.Url ?? "";
                // True for either devtools scheme, or when the browser is hosted in a
                // ControlPanel.
                return url.StartsWith("devtools://", StringComparison.OrdinalIgnoreCase)
                    || url.StartsWith("chrome-devtools://", StringComparison.OrdinalIgnoreCase)
                    || browser.container() is ControlPanel;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // 页面查找栏挂在浏览器控件上
        public static PageSearchControl FindSearchControl(this ChromiumWebBrowser webBrowser)
        {
            return webBrowser?.Controls.OfType<PageSearchControl>().FirstOrDefault(c => !c.IsDisposed);
        }

        public static CefState ToCefState(this bool value)
        {
            return value ? CefState.Enabled : CefState.Disabled;
        }

        // 读浏览器控件的属性值, 没有该属性或读取失败时返回 defaultValue
        public static T GetPropertyValue<T>(this IWebBrowser webBrowser, string name, T defaultValue)
        {
            try
            {
                var value = webBrowser?.GetType().GetProperty(name)?.GetValue(webBrowser);
                // A missing property, a value of another type, a null value, or a getter that
                // throws all give defaultValue.
                return value is T t ? t : defaultValue;
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
