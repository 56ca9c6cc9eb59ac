using Helper;
using System;
using System.IO;
using System.Text.RegularExpressions;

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
        /// 保存时的文件名: 地址最后一段(解码, 去掉文件名不能用的字符), 没有时用主机名;
        /// 给了 ext 而名字不以它结尾时补上。
        /// </summary>
        public static string GetFileName(string url, string ext = null)
        {
            string name;
            try
            {
                var uri = new Uri(url);
                name = Uri.UnescapeDataString(uri.Segments[uri.Segments.Length - 1]).TrimEnd('/');
                if (name == "")
                    name = uri.Host;
            }
            catch (Exception)
            {
                name = Path.GetFileName(url ?? "");
            }
            name = Regex.Replace(name, @"[\\/:*?""<>|\x00-\x1f]", "_");
            if (name == "")
                name = "download";
            if (ext.NoEmpty() && !name.EndsWith("." + ext, StringComparison.OrdinalIgnoreCase))
                name += "." + ext;
            return name;
        }
    }
}
