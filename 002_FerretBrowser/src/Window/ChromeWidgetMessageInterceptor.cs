/*
 * Subclasses a CEF child window to forward its window messages. SetupLoop polls the browser
 * control's native descendants from a background thread, and once the render widget class appears
 * it builds the interceptor on the UI thread through BeginInvoke. The interceptor takes over the
 * window procedure with AssignHandle and lets go when the browser control's handle is destroyed.
 * Each message is first handled normally and then passed to forwardAction.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;

namespace FerretBrowser
{
    /// <summary>
    /// 截获 Chromium 渲染窗口(Chrome_RenderWidgetHostHWND)收到的窗口消息, 转交给调用方。
    /// 渲染窗口在浏览器初始化之后才出现, 所以 SetupLoop 在后台循环查找, 找到后在界面线程挂上。
    /// 没有 user32 的系统上(非 Windows)找不到该窗口, 循环即结束。
    /// </summary>
    public class ChromeWidgetMessageInterceptor : NativeWindow
    {
        private const string WidgetClassName = "Chrome_RenderWidgetHostHWND";
        private readonly Action<Message> forwardAction;

        private ChromeWidgetMessageInterceptor(Control browser, IntPtr widget, Action<Message> forwardAction)
        {
            this.forwardAction = forwardAction;
            AssignHandle(widget);
            // Releasing on the host's HandleDestroyed detaches the interceptor before the widget
            // window goes away with its parent.
            browser.HandleDestroyed += (s, e) => ReleaseHandle();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // The callback receives a copy of the message after default handling, so it cannot
            // change the result returned to the window.
            forwardAction?.Invoke(m);
        }

        public static void SetupLoop(ChromiumWebBrowser browser, Action<Message> forwardAction)
        {
            // Read on the calling thread, because reading Handle may create the control's window,
            // and the worker thread below must not do that.
            IntPtr parent = browser.Handle;
            new Thread(() =>
            {
                try
                {
                    // Polls at most 100 times, 100 ms apart, so the search gives up after about 10
                    // seconds or as soon as the control is disposed.
                    for (int i = 0; i < 100 && !browser.IsDisposed; i++)
                    {
                        IntPtr widget = FindChild(parent, WidgetClassName);
                        if (widget != IntPtr.Zero)
                        {
                            // The interceptor is created on the thread that owns the browser
                            // control.
                            browser.BeginInvoke(new Action(() => new ChromeWidgetMessageInterceptor(browser, widget, forwardAction)));
                            return;
                        }
                        Thread.Sleep(100);
                    }
                }
                catch (Exception) // 没有 user32 (DllNotFoundException) 或浏览器已关闭
                {
                }
            }) { IsBackground = true }.Start();
        }

        private delegate bool EnumWindowProc(IntPtr hWnd, IntPtr lParam);
        [DllImport("user32.dll")] private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowProc lpEnumFunc, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)] private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        // 在 parent 的所有后代窗口中找类名为 className 的窗口
        private static IntPtr FindChild(IntPtr parent, string className)
        {
            IntPtr found = IntPtr.Zero;
            var name = new StringBuilder(256);
            EnumChildWindows(parent, (hWnd, l) =>
            {
                // Cleared before each call, so the buffer holds only this window's class name.
                name.Length = 0;
                GetClassName(hWnd, name, name.Capacity);
                if (name.ToString() != className) return true;
                found = hWnd;
                // Returning false stops the enumeration at the first match.
                return false;
            }, IntPtr.Zero);
            return found;
        }
    }
}
