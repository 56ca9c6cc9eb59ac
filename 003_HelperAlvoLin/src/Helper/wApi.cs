using System;
using System.Runtime.InteropServices;

namespace Helper
{
    /// <summary>
    /// The user32 calls the programs make. user32 exists only on Windows: elsewhere each call
    /// gives 0, false or IntPtr.Zero instead of throwing, so the caller's job goes on.
    /// </summary>
    public static class wApi
    {
        public const int WH_MOUSE = 7;
        public const int WM_COPYDATA = 0x004A;
        public delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        static class Native
        {
            [DllImport("user32.dll")] public static extern bool IsWindow(IntPtr hWnd);
            [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
            [DllImport("user32.dll", CharSet = CharSet.Auto)] public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
            [DllImport("user32.dll")] public static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
            [DllImport("user32.dll")] public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);
            [DllImport("user32.dll")] public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);
            [DllImport("user32.dll")] public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
            [DllImport("user32.dll")] public static extern bool UnhookWindowsHookEx(IntPtr idHook);
            [DllImport("user32.dll")] public static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);
            [DllImport("user32.dll")] public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);
            [DllImport("user32.dll")] public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        }

        static T Call<T>(Func<T> f)
        {
            try
            {
                return f();
            }
            catch (DllNotFoundException)
            {
                return default(T);
            }
            catch (EntryPointNotFoundException)
            {
                return default(T);
            }
        }

        public static bool IsWindow(this IntPtr hWnd)
        {
            return Call(() => Native.IsWindow(hWnd));
        }
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            return Call(() => Native.FindWindow(lpClassName, lpWindowName));
        }
        /// <summary>
        /// Sends text to another program's window as WM_COPYDATA; msgType (an ActionMsg value)
        /// goes in dwData, and the receiver reads the text from lpData.
        /// </summary>
        public static IntPtr SendString(this IntPtr hWnd, string str, int msgType)
        {
            var cds = new COPYDATASTRUCT { dwData = (IntPtr)msgType, cbData = (str ?? "").Length * Marshal.SystemDefaultCharSize + Marshal.SystemDefaultCharSize, lpData = str };
            return Call(() => Native.SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds));
        }
        public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return Call(() => Native.PostMessage(hWnd, msg, wParam, lParam));
        }
        public static void SwitchToThisWindow(IntPtr hWnd, bool fAltTab)
        {
            Call(() =>
            {
                Native.SwitchToThisWindow(hWnd, fAltTab);
                return 0;
            });
        }
        public static int GetWindowThreadProcessId(IntPtr hWnd, out int processId)
        {
            int pid = 0;
            int tid = Call(() => Native.GetWindowThreadProcessId(hWnd, out pid));
            processId = pid;
            return tid;
        }
        public static IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId)
        {
            return Call(() => Native.SetWindowsHookEx(idHook, lpfn, hInstance, threadId));
        }
        public static bool UnhookWindowsHookEx(IntPtr idHook)
        {
            return Call(() => Native.UnhookWindowsHookEx(idHook));
        }
        public static IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam)
        {
            return Call(() => Native.CallNextHookEx(idHook, nCode, wParam, lParam));
        }
        public static bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint)
        {
            return Call(() => Native.MoveWindow(hWnd, x, y, width, height, repaint));
        }
        public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
        {
            return Call(() => Native.SetParent(hWndChild, hWndNewParent));
        }
    }

    /// <summary>
    /// Win32 COPYDATASTRUCT as WM_COPYDATA carries it: lpData holds the text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpData;
    }

    /// <summary>
    /// Win32 toolbar button record, as NMTOOLBAR carries it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TBBUTTON
    {
        public int iBitmap;
        public int idCommand;
        public byte fsState;
        public byte fsStyle;
        public byte bReserved1;
        public byte bReserved2;
        public IntPtr dwData;
        public IntPtr iString;
    }
}
