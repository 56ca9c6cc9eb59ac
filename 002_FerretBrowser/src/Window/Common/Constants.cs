/*
 * Gathers fixed addresses of internal pages served under the ferretbrowser scheme and names used
 * to look up controls. The user agent is also exposed here; it is read from GlobalConfig on every
 * access, so it is not fixed when the code is compiled.
 */
namespace FerretBrowser.Common
{
    /// <summary>
    /// 浏览器内部页面的地址和控件名。SchemeHandler 为 ferretbrowser://bookmark(s)、history(s) 和
    /// storage 提供程序目录下的文件; storage 下的地址不显示在地址栏。
    /// </summary>
    public static class Constants
    {
        public const string BookmarkUrl = "ferretbrowser://bookmark";
        public const string HistoryUrl = "ferretbrowser://history";
        public const string SettingUrl = "ferretbrowser://storage/settings/index.html";
        public const string SkinURL = "ferretbrowser://storage/skin.html";
        public const string DownloadsURL = "ferretbrowser://storage/downloads.html";
        public const string FileNotFoundURL = "ferretbrowser://storage/filenotfound.html";
        /// <summary>
        /// A new tab opens the empty built-in page.
        /// </summary>
        public const string NewTabURL = "about:blank";
        public const string DevToolContainerName = "DevToolContainer";
        public const string DownLoadControlName = "DownLoadControlEx";
        public static string UserAgent
        {
            get { return GlobalConfig.UserAgent; }
        }
    }
}
