/*
 * One static list, shared by all instances, keys each hotkey on its form, key and exact modifier
 * state. The first registration for a form turns on KeyPreview and attaches one KeyDown handler.
 * Keys typed inside the page arrive instead through OnPreKeyEvent, which matches against the form
 * given to the constructor. Both paths run every matching action through InvokeEx on that form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using Helper;

namespace FerretBrowser.Handlers
{
    /// <summary>
    /// 快捷键: AddHotKey 为窗口登记按键; 焦点在窗口自身的控件上时由窗口的 KeyDown 触发,
    /// 焦点在网页里时由浏览器的按键回调(OnPreKeyEvent)触发。单独按下/松开 Ctrl 时通知 CtrlKeyDown/CtrlKeyUp。
    /// </summary>
    public class KeyboardHandler : IKeyboardHandler
    {
        private class HotKey
        {
            public Form Form;
            public Action Action;
            public Keys Key;
            public bool Ctrl, Shift, Alt;
        }

        /// <summary>
        /// Shared across instances, so every read and write takes a lock on the list.
        /// </summary>
        private static readonly List<HotKey> hotKeys = new List<HotKey>();
        private readonly Form myForm;

        public delegate bool CtrlKeyHandler(IWebBrowser browserControl, IBrowser browser);
        public event CtrlKeyHandler CtrlKeyDown;
        public event CtrlKeyHandler CtrlKeyUp;

        public KeyboardHandler(Form form)
        {
            myForm = form;
        }

        public static void AddHotKey(Form form, Action action, Keys key, bool ctrl = false, bool shift = false, bool alt = false)
        {
            lock (hotKeys)
            {
                // Checking for any existing entry of this form means the KeyDown handler is
                // attached only once, however many keys are registered.
                if (!hotKeys.Any(h => h.Form == form))
                {
                    form.KeyPreview = true;
                    form.KeyDown += (s, e) =>
                    {
                        // Esc 还留给有焦点的控件(如地址栏收起联想列表)
                        if (RunHotKeys(form, e.KeyCode, e.Control, e.Shift, e.Alt) && e.KeyCode != Keys.Escape)
                            e.Handled = e.SuppressKeyPress = true;
                    };
                }
                // 同一动作同一按键登记两次(如 Ctrl+Shift+X 截图)只算一次
                if (hotKeys.Any(h => h.Form == form && h.Action == action && h.Key == key && h.Ctrl == ctrl && h.Shift == shift && h.Alt == alt))
                    return;
                hotKeys.Add(new HotKey { Form = form, Action = action, Key = key, Ctrl = ctrl, Shift = shift, Alt = alt });
            }
        }

        // 同一按键可登记多个动作(如 Esc), 全部执行; 有匹配时返回 true
        private static bool RunHotKeys(Form form, Keys key, bool ctrl, bool shift, bool alt)
        {
            List<HotKey> matched;
            lock (hotKeys)
                matched = hotKeys.Where(h => h.Form == form && h.Key == key && h.Ctrl == ctrl && h.Shift == shift && h.Alt == alt).ToList();
            foreach (var h in matched)
                form.InvokeEx(h.Action);
            return matched.Count > 0;
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            var key = (Keys)windowsKeyCode;
            // Ctrl on its own never reaches the hotkey list. Key-down and key-up go to their
            // events, whose return decides whether the browser handles the key further. Other Ctrl
            // event types return false.
            if (key == Keys.ControlKey)
            {
                if (type == KeyType.RawKeyDown)
                    return CtrlKeyDown?.Invoke(browserControl, browser) ?? false;
                if (type == KeyType.KeyUp)
                    return CtrlKeyUp?.Invoke(browserControl, browser) ?? false;
                return false;
            }
            // Only raw key-down runs hotkeys, and character and key-up events pass through.
            // Returning true on a match keeps the page from receiving the key.
            if (type != KeyType.RawKeyDown) return false;
            return RunHotKeys(myForm, key, modifiers.HasFlag(CefEventFlags.ControlDown),
                modifiers.HasFlag(CefEventFlags.ShiftDown), modifiers.HasFlag(CefEventFlags.AltDown));
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            return false;
        }
    }
}
