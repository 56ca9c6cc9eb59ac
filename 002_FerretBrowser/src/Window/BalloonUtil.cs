/*
 * Creates, sizes and shows a self-closing balloon tip anchored to a control or, when control is
 * null, to a bar item. The balloon is returned so the caller can close it early.
 */
using DevComponents.DotNetBar;
using System.Drawing;
using System.Windows.Forms;

namespace FerretBrowser
{
    public static class BalloonUtil
    {
        /// <summary>
        /// 在 control(没有时在 item)处弹出提示气泡, seconds 秒后自动关闭。
        /// </summary>
        public static Balloon PopupBalloon(Form owner, Control control, BaseItem item, Icon icon, string caption, string text, int seconds = 3)
        {
            var balloon = new Balloon
            {
                Owner = owner,
                CaptionText = caption,
                CaptionImage = icon?.ToBitmap(),
                Text = text,
                AutoClose = true,
                AutoCloseTimeOut = seconds,
            };
            // Sizing happens before Show, so the balloon already fits its text when it appears.
            balloon.AutoResize();
            if (control != null)
                balloon.Show(control, false);
            else
                balloon.Show(item, false);
            return balloon;
        }
    }
}
