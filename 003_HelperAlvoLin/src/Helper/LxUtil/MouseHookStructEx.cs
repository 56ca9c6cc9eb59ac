using System;
using System.Runtime.InteropServices;

namespace Helper.LxUtil
{
    /// <summary>
    /// Win32 MOUSEHOOKSTRUCTEX, what a WH_MOUSE hook gets in lParam. For WM_MOUSEWHEEL the high
    /// word of mouseData is the wheel delta (120 per notch, negative towards the user).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MouseHookStructEx
    {
        public int x;
        public int y;
        public IntPtr hwnd;
        public uint wHitTestCode;
        public IntPtr dwExtraInfo;
        public int mouseData;
        public int mouseDataHi
        {
            get { return (short)(mouseData >> 16); }
        }
    }
}
