/*
 * Balloon that runs AutoResize on load, before the base load logic, so its size fits the text.
 */
using DevComponents.DotNetBar;
using System;

namespace FerretBrowser
{
    /// <summary>
    /// 提示气泡：显示前按文字大小调整尺寸。
    /// </summary>
    public class LxBalloon : Balloon
    {
        protected override void OnLoad(EventArgs e)
        {
            AutoResize();
            base.OnLoad(e);
        }
    }
}
