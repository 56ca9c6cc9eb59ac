using Helper;
using System;
using System.Windows.Forms;

namespace FerretBrowser
{
    /// <summary>
    /// 接收外部消息的隐藏窗口。标题是 CommonSettings.BrowserMsgGuid，别的进程用
    /// CommonSettings.FerretBrowserHandle 找到它；收到的文字连同消息类型交给回调。
    /// </summary>
    public class frmMsg : Form
    {
        private readonly Action<ActionMsg, string> mCallback;

        public frmMsg(Action<ActionMsg, string> callback)
        {
            mCallback = callback;
            Text = CommonSettings.BrowserMsgGuid;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
        }

        protected override void SetVisibleCore(bool value)
        {
            if (!IsHandleCreated) CreateHandle();
            base.SetVisibleCore(false);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == wApi.WM_COPYDATA)
            {
                var data = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                mCallback?.Invoke((ActionMsg)(int)data.dwData, data.lpData);
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
