using System;

namespace FerretBrowser
{
    /// <summary>
    /// CEF 缩放级别与缩放比例互换: 比例 = 1.2 ^ 级别 (与 SetZoomPercent 同一公式)
    /// </summary>
    public static class CefSettingsHelper
    {
        // percent: 百分数, 如缩放滑块的 100 表示 100%
        public static double ZoomPercent2Level(double percent)
        {
            return Math.Log(percent / 100.0, 1.2);
        }

        // 返回比例系数(1.0 表示 100%), 即 SetZoomPercent 接受的 percentage
        public static double ZoomLevel2Percent(double zoomLevel)
        {
            return MainForm.GetPercentByZoomLevel(zoomLevel);
        }
    }
}
