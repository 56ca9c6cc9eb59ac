namespace FerretBrowser.Controls
{
    /// <summary>
    /// 输入框下拉类型
    /// </summary>
    public enum UrlType
    {
        /// <summary>
        /// Values are implicit (Offen 0, History 1, HotWords 2), so reordering changes them.
        /// </summary>
        Offen,//常用
        History,//记录 
        HotWords //热词
    }
}
