using CefSharp;
using FerretBrowser.MyHelper;
using System;
using System.IO;
using System.Linq;

namespace FerretBrowser
{
    /// <summary>
    /// ferretbrowser:// 的资源: favicon/fileicon 图标, 以及 bookmark(s)、history(s)、storage 主机对应的
    /// 程序目录下的文件。
    /// </summary>
    public static class SchemeResourceUtil
    {
        private static readonly string appPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        private static readonly string[] imageExts = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".ico", ".webp", ".svg" };

        public static bool IsImage(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return false;
            var host = uri.Host.ToLower();
            return host == "favicon" || host == "fileicon" || imageExts.Contains(Path.GetExtension(uri.AbsolutePath).ToLower());
        }

        /// <summary>
        /// fileicon: 路径所指文件的图标; favicon: 路径里 http 起的网址在库里的图标, 没有时用默认图标;
        /// 其他: 图片文件本身(不存在时为 null)。
        /// </summary>
        public static Stream ProcessFavIcon(IRequest request, out string mimeType)
        {
            mimeType = "image/png";
            var uri = new Uri(request.Url);
            var host = uri.Host.ToLower();
            if (host == "fileicon")
            {
                var path = Uri.UnescapeDataString(uri.AbsolutePath);
                return FileIconUtils.GetFileIcon(path.Length > 2 && path[2] == ':' ? path.Substring(1) : path, FileIconSize.Large);
            }
            if (host == "favicon")
            {
                int i = uri.PathAndQuery.IndexOf("http", StringComparison.OrdinalIgnoreCase);
                var icon = i >= 0 ? FavIconHelper.GetFaviconByUrlFromDb(uri.PathAndQuery.Substring(i), 16, 16) : null;
                return FavIconHelper.ImageToStream(icon ?? Properties.Resources.DefaultFavIcon);
            }
            var fileName = GetFileName(request.Url);
            mimeType = GetMimeType(fileName);
            return File.Exists(fileName) ? File.OpenRead(fileName) : null;
        }

        /// <summary>
        /// 地址对应的本地文件: bookmark(s)、history(s) 由 SchemeHandler.GetFileName 对应; storage 的不允许出所在目录;
        /// 其他主机或出了目录时为 ""。
        /// </summary>
        public static string GetFileName(string url)
        {
            try
            {
                var uri = new Uri(url);
                var host = uri.Host.ToLower();
                if (host == "history" || host == "historys" || host == "bookmark" || host == "bookmarks")
                    return new SchemeHandler(null).GetFileName(url);
                if (host != "storage")
                    return "";
                var root = Path.GetFullPath(Path.Combine(appPath, host));
                var file = Path.GetFullPath(root + Uri.UnescapeDataString(uri.AbsolutePath));
                return file.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) ? file : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string GetMimeType(string fileName)
        {
            return ResourceHandler.GetMimeType(Path.GetExtension(fileName));
        }
    }
}
