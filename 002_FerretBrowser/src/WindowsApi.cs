namespace FerretBrowser 
{
    /// <summary>
    /// Values match the Shell SHGFI_LARGEICON (0) and SHGFI_SMALLICON (1) flags.
    /// </summary>
    public enum FileIconSize
    {
        Large = 0x0,
        Small = 0x1
    }

    /// <summary>
    /// These are the Win32 DPI_AWARENESS_CONTEXT pseudo-handle values, which the API takes as
    /// handles rather than ints.
    /// </summary>
    public static class DpiAwarenessContext
    {
        /// <summary>
        /// 不感知 DPI（Unaware）
        /// </summary>
        public const int UNAWARE = -1;
        //  系统感知 DPI（System Aware）
        public const int SYSTEM_AWARE = -2;
        // 显示器感知 DPI（Per-Monitor DPI Aware）
        public const int PER_MONITOR_AWARE = -3;
        //  PerMonitorAwareV2 是 Windows 10 引入的一种增强型 DPI 感知上下文
	    //  允许应用程序在多显示器环境中动态适应不同显示器的DPI。
        public const int PER_MONITOR_AWARE_V2 = -4;
        //  告诉系统：我不想让系统帮我放大（不被 DPI 缩放影响）
        public const int UNAWARE_GDISCALED = -5;
    }
}
