using CefSharp;
using System;
using System.Collections.Generic;

namespace FerretBrowser
{
    public static class WMsg
    {
        public const int WM_COPYDATA = 0x004A;
    }

    /// <summary>
    /// 一次"另存为"请求, 以网址为键记下, 算保存路径时读出。
    /// </summary>
    public class downloadInfo
    {
        public string url;
        public ContextMenuMediaType cmMediaType;
        public DateTime dwDate;
        public string referer;
        public bool isWebPage;
        public string title;
    }

    /// <summary>
    /// 全屏前各面板的高度, 退出全屏时恢复。
    /// </summary>
    public class PanelHeight
    {
        public int panelBookmarkHeight;
        public int panelAddrSearchHeight;
        public int PanelTabHeight;
        public int PanelStatusHeight;
        public int labelTopHeight;
    }

    /// <summary>
    /// 启动画面的诗词: 合并后的文件放在 Poetry, 分片文件(1-10.json ...)放在 newslist。
    /// </summary>
    public class PoetryEntity
    {
        public List<PoetryItem> Poetry = new List<PoetryItem>();
        public List<PoetryItem> newslist = new List<PoetryItem>();
    }

    public class PoetryItem
    {
        public string title;
        public string works;
        public string author;
        public string dynasty;
        public string content;
        public string intro;
    }
}
