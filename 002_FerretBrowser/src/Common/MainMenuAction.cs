namespace FerretBrowser.Common
{
    /// <summary>
    /// 主菜单动作
    /// </summary>
    public enum MainMenuAction
    {
        /// <summary>
        /// No explicit values, so entries number 0 to 16 by position, and inserting one shifts
        /// every later value.
        /// </summary>
        History,//历史记录
        Bookmark,//收藏夹
        Skin,//换肤
        Clear,//清除痕迹
        Download,//下载面板
        Print,//打印
        Setting,//系统设置
        AccountHelper,//账户助手
        About,//关于浏览器
        DevTools,//开发者工具
        PageZoom, //页面缩放
        PageSearch, //快捷搜索
        SetDefaultBrowser, //设为默认浏览器
        Feeds, //淘宝R星
        Helps,//帮助
        Login, //登录
        CheckNewVersion, //新版检测
    }
}
