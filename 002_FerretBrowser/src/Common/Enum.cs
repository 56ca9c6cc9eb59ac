namespace FerretBrowser.Common
{
    public enum BriteVo_MSg
    {
        /// <summary>
        /// Window message IDs are based on WM_USER (0x0400): BriteVo_Begin is 0x0409, SHOW_AsChild is
        /// 0x040A, SHOW_Normal is 0x040B, AddTask is 0x046D and UpdateTask is 0x046E.
        /// </summary>
        BriteVo_Begin = 0x0400 + 0x9,
        SHOW_AsChild = BriteVo_Begin + 1,
        SHOW_Normal = SHOW_AsChild + 1,
        AddTask = SHOW_Normal + 98,
        UpdateTask = AddTask + 1
    }
    /// <summary>
    /// 主菜单行为
    /// </summary>
    public enum MainMenuAction
    {
        /// <summary>
        /// 历史记录
        /// </summary>
        History,
        /// <summary>
        /// 快捷收藏栏
        /// </summary>
        Bookmark,
        /// <summary>
        /// 皮肤
        /// </summary>
        Skin,
        /// <summary>
        /// 清除数据
        /// </summary>
        Clear,
        /// <summary>
        /// 下载管理
        /// </summary>
        Download,
        /// <summary>
        /// 打印
        /// </summary>
        Print,
        /// <summary>
        /// 设置
        /// </summary>
        Setting,
        /// <summary>
        /// MainMenuAction values are implicit, in declaration order, so inserting a member shifts
        /// every later value.
        /// </summary>
        AccountHelper,
        /// <summary>
        /// 关于
        /// </summary>
        About,
        /// <summary>
        /// 开发者工具
        /// </summary>
        DevTools,
        /// <summary>
        /// 缩放比例
        /// </summary>
        PageZoom,
        PageSearch,
        SetDefaultBrowser,
        Feeds,
        Helps,
        //扫码登录
        Login,
        CheckNewVersion
        
    }
}
