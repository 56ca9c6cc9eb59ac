/*
 * Numbers custom window messages in two blocks counted up from WM_USER.
 */
namespace FerretBrowser.Common
{
    /// <summary>
    /// BriteVo 自定义windous消息
    /// </summary>
    public enum BriteVo_MSg
    {
        BriteVo_Begin = 0x0400 + 9,
        SHOW_AsChild,
        SHOW_Normal,

        /// <summary>
        /// Starts a second block: 0x0400 + 9 + 100 gives 1133, so UpdateTask is 1134.
        /// </summary>
        AddTask = BriteVo_Begin + 100,
        UpdateTask,
    }
}
