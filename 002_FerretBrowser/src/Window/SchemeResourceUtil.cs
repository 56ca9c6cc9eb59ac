/*
 * Resolves resources for the browser's custom scheme. Icon hosts are served by running a
 * SchemeHandler and waiting on a callback for its stream. Other addresses are mapped to local
 * files: bookmark and history hosts through SchemeHandler.GetFileName, storage under the storage
 * folder next to the executable, and every other host to "". The MIME type is taken from the file
 * extension.
 */
using CefSharp;
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace FerretBrowser
{
    /// <summary>
    /// ferretbrowser:// 的资源: favicon/fileicon 图标, 以及 bookmark(s)、history(s)、storage 主机对应的
    /// 程序目录下的文件。
    /// </summary>
    public static class SchemeResourceUtil
    {
        private static readonly string appPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
        /// <summary>
        /// Lower-case extensions, compared after ToLower.
        /// </summary>
        private static readonly string[] imageExts = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".ico", ".webp", ".svg" };

        public static bool IsImage(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return false;
            var host = uri.Host.ToLower();
            // Any absolute URL qualifies: ".../a/b.PNG" yields ".png" and is true. Invalid URLs
            // are false.
            return host == "favicon" || host == "fileicon" || imageExts.Contains(Path.GetExtension(uri.AbsolutePath).ToLower());
        }

        /// <summary>
        /// fileicon/favicon: SchemeHandler 取的图标(PNG); 其他: 图片文件本身(不存在时为 null)。
        /// </summary>
        public static Stream ProcessFavIcon(IRequest request, out string mimeType)
        {
            // Icon hosts keep image/png; other hosts overwrite it with the file's own type.
            mimeType = "image/png";
            var host = new Uri(request.Url).Host.ToLower();
            if (host == "fileicon" || host == "favicon")
            {
                var handler = new SchemeHandler(null);
                var done = new Done();
                handler.ProcessRequestAsync(request, done);
                // Waits at most 5 seconds and then returns whatever Stream holds, which may still
                // be null.
                done.Finished.Wait(5000);
                return handler.Stream;
            }
            var fileName = GetFileName(request.Url);
            mimeType = GetMimeType(fileName);
            // An unknown host gives "", which fails File.Exists, so the method returns null.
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
                var root = Path.Combine(appPath, host);
                // For ".../storage/x/y.json" this is appPath\storage followed by "/x/y.json"; the
                // escaped path is checked first and only then unescaped and made full.
                var file = root + uri.AbsolutePath;
                return SchemeHandler.IsInsideFolder(file, root) ? Path.GetFullPath(Uri.UnescapeDataString(file)) : "";
            }
            catch (Exception)
            {
                // Any parse or path error gives "", the same as an unknown host.
                return "";
            }
        }

        public static string GetMimeType(string fileName)
        {
            return ResourceHandler.GetMimeType(Path.GetExtension(fileName));
        }

        // SchemeHandler 在后台取图标, 做完时回调并释放回调
        private class Done : ICallback
        {
            /// <summary>
            /// Each callback outcome, whether continue, cancel or dispose, sets this event, so the
            /// waiter wakes on any of them, and IsDisposed reads true afterwards.
            /// </summary>
            public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();
            public bool IsDisposed => Finished.IsSet;
            public void Continue() => Finished.Set();
            public void Cancel() => Finished.Set();
            public void Dispose() => Finished.Set();
        }
    }
}
