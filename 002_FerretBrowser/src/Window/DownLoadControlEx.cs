/*
 * Moves the external window whose handle comes from DLCommon.BriteVoHandle inside this control. On
 * every resize, that window is stretched to fill the client area.
 */
using System;
using System.Windows.Forms;
using FerretBrowser.Common;
using Helper;

namespace FerretBrowser
{
    /// <summary>
    /// 下载标签页里的控件(按 Constants.DownLoadControlName 查找): 把下载管理器(BriteVo)的主窗口嵌进来并铺满。
    /// 没有 user32 的系统上(非 Windows)无法嵌入(wApi 的调用什么也不做), 控件留空。
    /// </summary>
    public class DownLoadControlEx : UserControl
    {
        private IntPtr briteVoHandle;

        public void BindBriteVo()
        {
            briteVoHandle = DLCommon.BriteVoHandle;
            // A zero handle leaves the control empty, and FitBriteVo then skips the move.
            if (briteVoHandle == IntPtr.Zero) return;
            wApi.SetParent(briteVoHandle, Handle);
            FitBriteVo();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitBriteVo();
        }

        private void FitBriteVo()
        {
            if (briteVoHandle != IntPtr.Zero && IsHandleCreated)
                CommonUtil.MoveWindow(briteVoHandle, 0, 0, ClientSize.Width, ClientSize.Height, true);
        }
    }
}
