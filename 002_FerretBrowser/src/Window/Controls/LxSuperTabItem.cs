using DevComponents.DotNetBar;

namespace FerretBrowser.Controls
{
    /// <summary>
    /// 标签页(首页)：关闭按钮、固定大小、图标与文字对齐由 SuperTabItem 提供。
    /// </summary>
    public class LxSuperTabItem : SuperTabItem
    {
    }
}
