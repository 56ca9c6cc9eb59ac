using Helper;
using System.IO;

namespace FerretBrowser.Common
{
    public static partial class UrlUtil
    {
        /// <summary>
        /// 浏览器载入前的地址: 本地文件路径变成 file:// 地址, 不带协议的网址补上 http://, 其余不变。
        /// </summary>
        public static string PreLoadUrl(string url)
        {
            url = url?.Trim() ?? "";
            if (URLUtils.HasScheme(url))
                return url;
            if (File.Exists(url) || Directory.Exists(url))
                return URLUtils.PathToURL(url);
            return URLUtils.LooksLikeHost(url) ? "http://" + url : url;
        }

        /// <summary>
        /// 保存时的文件名, 由 Helper.UrlHelper.GetFileName 从地址取; ext 不带点, 名字没有扩展名时补上。
        /// </summary>
        public static string GetFileName(string url, string ext = null)
        {
            if (ext.NoEmpty())
                ext = "." + ext;
            return url.GetFileName(ext);
        }
    }
}
