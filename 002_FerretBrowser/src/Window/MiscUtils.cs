/*
 * Stateless UI helpers for WinForms: exact hotkey matching, full-selection tests, queuing work on
 * a parent's thread, Save As filter strings, centering a control, moving a window with a fallback
 * for this process's controls, screen DPI scale factors and random digit strings. The only shared
 * state is Rand's single Random, which is guarded by a lock.
 */
using CefSharp;
using System;
using System.IO;
using System.Windows.Forms;

namespace FerretBrowser
{
    public static class MiscUtils
    {
        public static string ConvertToString(object obj)
        {
            return obj?.ToString();
        }

        /// <summary>
        /// 按键正好是 key 加上给出的 Ctrl/Shift/Alt(不多也不少)。
        /// </summary>
        public static bool IsHotkey(this KeyEventArgs e, Keys key, bool ctrl = false, bool shift = false, bool alt = false)
        {
            // Modifiers must match exactly: IsHotkey(Keys.F, ctrl: true) is true for Ctrl+F and
            // false for Ctrl+Shift+F.
            return e.KeyCode == key && e.Control == ctrl && e.Shift == shift && e.Alt == alt;
        }

        public static bool IsFullySelected(TextBoxBase textBox)
        {
            // An empty box never counts as fully selected.
            return textBox.TextLength > 0 && textBox.SelectionLength == textBox.TextLength;
        }

        /// <summary>
        /// 在控件的父窗体线程上稍后执行(排在当前消息之后); 句柄还没建时直接执行。
        /// </summary>
        public static void InvokeOnParent(Control control, MethodInvoker method)
        {
            // Falls back to the control itself when it has no parent.
            var parent = control.Parent ?? control;
            // BeginInvoke queues the method; without a handle the method runs at once on the
            // calling thread.
            if (parent.IsHandleCreated)
                parent.BeginInvoke(method);
            else
                method();
        }

        /// <summary>
        /// 另存为对话框的过滤: 网页存为 mhtml 或 html, 其他按文件扩展名(图片无扩展名时列常见图片), 最后是 allFilter。
        /// </summary>
        public static string GetFileFilter(string fileName, ContextMenuMediaType mediaType, bool isWebPage, string allFilter = null)
        {
            // A null allFilter becomes the default "all files" entry, which always ends the
            // filter.
            allFilter = allFilter ?? "所有文件(*.*)|*.*";
            if (isWebPage)
                return "网页, 全部(*.mhtml)|*.mhtml|网页, 仅HTML(*.html)|*.html|" + allFilter;
            // For "photo.jpg", ext is "jpg" and the result is "JPG文件(*.jpg)|*.jpg|" followed by
            // allFilter.
            var ext = Path.GetExtension(fileName ?? "").TrimStart('.');
            if (ext != "")
                return $"{ext.ToUpper()}文件(*.{ext})|*.{ext}|" + allFilter;
            // Used only when the name has no extension; other media types get only allFilter.
            if (mediaType == ContextMenuMediaType.Image)
                return "图片文件(*.jpg;*.png;*.gif;*.bmp;*.webp)|*.jpg;*.png;*.gif;*.bmp;*.webp|" + allFilter;
            return allFilter;
        }
    }

    public static class ObjExtensions
    {
        /// <summary>
        /// 放到父控件的正中。
        /// </summary>
        public static void MoveToCenter(this Control control)
        {
            var parent = control.Parent;
            // Integer division. For example, a 300-wide control in an 800-wide client area gets x
            // = 250; a control larger than the client area gets a negative coordinate. Without a
            // parent nothing moves.
            if (parent != null)
                control.Location = new System.Drawing.Point((parent.ClientSize.Width - control.Width) / 2, (parent.ClientSize.Height - control.Height) / 2);
        }
    }

    public static class CommonUtil
    {
        /// <summary>
        /// 移动窗口并改变大小; 没有 user32 时对本程序的控件用 SetBounds。
        /// </summary>
        public static bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint)
        {
            // The fallback runs only when the native call returns false.
            if (Helper.wApi.MoveWindow(hWnd, x, y, width, height, repaint))
                return true;
            // FromHandle finds only controls of this process, so any other window returns false.
            var control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            control.SetBounds(x, y, width, height);
            if (repaint)
                control.Refresh();
            return true;
        }
    }

    public static class PrimaryScreen
    {
        public static float ScaleX
        {
            // 96 DPI is scale 1: 144 DPI gives 1.5.
            get { return Dpi(true) / 96f; }
        }
        public static float ScaleY
        {
            get { return Dpi(false) / 96f; }
        }

        private static float Dpi(bool x)
        {
            try
            {
                // A Graphics for a zero handle measures the screen.
                using (var g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
                    return x ? g.DpiX : g.DpiY;
            }
            catch (Exception)
            {
                // Any failure reports 96, so the scale becomes 1.
                return 96f;
            }
        }
    }

    public static class Rand
    {
        /// <summary>
        /// One shared instance is used because Random is not thread-safe, which is also why Number
        /// locks it.
        /// </summary>
        private static readonly Random random = new Random(Guid.NewGuid().GetHashCode());

        /// <summary>
        /// length 位随机数字, 可以 0 开头。
        /// </summary>
        public static string Number(int length)
        {
            // A length of 0 returns "". A negative length throws when the array is created.
            var chars = new char[length];
            lock (random)
                for (int i = 0; i < length; i++)
                    chars[i] = (char)('0' + random.Next(10));
            return new string(chars);
        }
    }
}
