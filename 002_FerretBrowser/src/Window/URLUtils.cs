using FerretBrowser.Common;
using Helper;
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace FerretBrowser
{
    /// <summary>
    /// 地址栏文字、网址与本地路径之间的转换。
    /// </summary>
    public static class URLUtils
    {
        public static bool IsUrl(string url)
        {
            return url.isUrl();
        }

        /// <summary>
        /// 地址栏回车: 带协议的地址和本地文件照原样(文件转成 file://), 像网址的补 http://,
        /// 其他文字交给当前搜索引擎。
        /// </summary>
        public static string PreHandleUrl(string text)
        {
            text = text?.Trim() ?? "";
            if (HasScheme(text) || LooksLikeHost(text) || File.Exists(text))
                return UrlUtil.PreLoadUrl(text);
            return GlobalConfig.SearchURL + EncodeURL(text);
        }

        public static string EncodeURL(string str)
        {
            return Uri.EscapeDataString(str ?? "");
        }

        public static string DecodeURL(string url)
        {
            try
            {
                return Uri.UnescapeDataString(url ?? "");
            }
            catch (Exception)
            {
                return url;
            }
        }

        public static string PathToURL(string fileName)
        {
            try
            {
                return new Uri(Path.GetFullPath(fileName)).AbsoluteUri;
            }
            catch (Exception)
            {
                return fileName;
            }
        }

        // about:、view-source:、javascript:、data:、mailto: 或 xxx://
        internal static bool HasScheme(string url)
        {
            return Regex.IsMatch(url ?? "", @"^([a-z][a-z0-9+.\-]*://|(about|view-source|javascript|data|mailto|blob):)", RegexOptions.IgnoreCase);
        }

        // 没有空格, 主机是 localhost、IP 或带点的域名, 可带端口和路径
        internal static bool LooksLikeHost(string text)
        {
            return Regex.IsMatch(text ?? "", @"^(localhost|\d{1,3}(\.\d{1,3}){3}|[\w\-]+(\.[\w\-]+)*\.[a-z]{2,})(:\d+)?([/?#]\S*)?$", RegexOptions.IgnoreCase);
        }
    }
}
