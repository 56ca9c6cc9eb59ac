/*
 * Serves custom-scheme browser requests from local files and generated icon images through
 * CefSharp resource handlers. SchemeHandler.ProcessRequestAsync parses the URL, picks a route by
 * host (history or bookmark pages, favicon or fileicon images, or storage files), and fills the
 * response on a background task before resuming the request through its callback. The uri and
 * fileName fields are set during request parsing and read later by ProcessFavIcon and by the
 * file-serving tasks, so they must be assigned before those tasks start. SchemeHandlerFactory
 * builds a fresh handler for each request, choosing an image stream, a file on disk, or an empty
 * HTML response.
 */
using CefSharp;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;

namespace FerretBrowser
{
    class SchemeHandler : ResourceHandler, IDisposable
    {
        string mimeType;
        string fileName;
        Stream stream;
        MainForm myForm;
        Uri uri;
        /// <summary>
        /// Ends with a backslash so that appending a host and a path yields a path under the
        /// executable's directory.
        /// </summary>
        private static string appPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\";
        /// <summary>
        /// Each host is accepted in both singular and plural form, and GetHostType maps both forms
        /// to one hostType.
        /// </summary>
        static string history = "history";
        static string historys = history + "s";
        static string bookmark = "bookmark";
        static string bookmarks = bookmark + "s";
        private Image defaultIcon = Properties.Resources.DefaultFavIcon;
        /// <summary>
        /// The base handler starts with an HTML MIME type and no stream; the route methods later
        /// replace the stream, length and status.
        /// </summary>
        public SchemeHandler(MainForm form) :base("text/html",null)
        {
            myForm = form;

        }


        /// <summary>
        /// Nulling the field after closing makes a second Dispose call skip the close.
        /// </summary>
        public override void Dispose()
        {
            if (stream != null)
                stream.Close();
            stream = null;
        }
        /// <summary>
        /// Returns ContinueAsync at once, and a background task then decides the outcome. Only the
        /// two test paths produce a body echoing the first post data element, or the text "null"
        /// when there is none. Every other path cancels the request.
        /// </summary>
        public CefReturnValue ProcessRequestAsync2(IRequest request, ICallback callback)
        {
            var url = new Uri(request.Url);
            string fileName = url.AbsolutePath;
            Task.Run(() =>
            {
                using (callback)
                {
                    Stream stream = null;

                    if (string.Equals(fileName, "/PostDataTest.html", StringComparison.OrdinalIgnoreCase))
                    {
                        var element = request.PostData.Elements.FirstOrDefault();
                        stream = ResourceHandler.GetMemoryStream("Post Data: " + (element == null ? "null" : element.GetBody()), System.Text.Encoding.UTF8);
                    }

                    if (string.Equals(fileName, "/PostDataAjaxTest.html", StringComparison.OrdinalIgnoreCase))
                    {
                        var postData = request.PostData;

                        if (postData == null)
                        {
                            stream = ResourceHandler.GetMemoryStream("Post Data: null", System.Text.Encoding.UTF8);
                        }
                        else
                        {
                            var element = postData.Elements.FirstOrDefault();
                            stream = ResourceHandler.GetMemoryStream("Post Data: " + (element == null ? "null" : element.GetBody()), System.Text.Encoding.UTF8);
                        }
                    }

                    if (stream == null)
                    {
                        callback.Cancel();
                        return;
                    }

                    // The position is rewound before the length and stream are published, so that
                    // the response is read from the start.
                    stream.Position = 0;

                    ResponseLength = stream.Length;
                    MimeType = "text/html";
                    StatusCode = (int)System.Net.HttpStatusCode.OK;
                    Stream = stream;

                    callback.Continue();
                }

            });

            return CefReturnValue.ContinueAsync;
        }
        /// <summary>
        /// Returns Cancel for unparsable URLs and for any host that matches no route or names a
        /// missing file. Otherwise it returns ContinueAsync and finishes on a background task.
        /// </summary>
        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            try
            {
                uri = new Uri(request.Url);
            }
            catch (Exception) { return CefReturnValue.Cancel; }
            fileName = uri.AbsolutePath;
            string hostName;
            hostType ht = GetHostType(uri, out hostName);
            if (ht == hostType.history || ht == hostType.bookmark)
            {
                // A history or bookmark page's own favicon request is sent to the icon path.
                // ProcessFavIcon then takes its non-fileicon branch, because the host here is not
                // "fileicon".
                if (uri.LocalPath.StartsWith("/favicon"))
                {
                    return ProcessFavIcon(request, callback);
                }
                // GetFileName also overwrites the uri and fileName fields with the values for this
                // same URL.
                fileName = GetFileName(request.Url);
                if (File.Exists(fileName))
                {

                    Task.Run(() =>
                    {
                        using (callback)
                        {
                            // The file stream becomes the base handler's Stream, and the handler
                            // reads the response from it.
                            Stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                            if (Stream != null)
                            {
                                MimeType = ResourceHandler.GetMimeType(Path.GetExtension(fileName));
                                Stream.Position = 0;
                                ResponseLength = Stream.Length;
                                StatusCode = (int)System.Net.HttpStatusCode.OK;
                                callback.Continue();
                            }
                            else
                                callback.Cancel();
                        }

                    });

                    return CefReturnValue.ContinueAsync;
                }
            }
            if (uri.Host == "favicon" || uri.Host == "fileicon")
            {
                return ProcessFavIcon(request, callback);
            }
            else if (uri.Host == "storage")
            {
                // AbsolutePath keeps percent-escapes, so a path of /img/a.png becomes appPath +
                // "storage/img/a.png". IsInsideFolder then checks the escaped and unescaped forms
                // of this path.
                fileName = appPath + uri.Host + fileName;
                if (IsInsideFolder(fileName, appPath + uri.Host) && File.Exists(fileName))
                {
                    Task.Run(() =>
                    {
                        using (callback)
                        {
                            Stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                            if (Stream != null)
                            {
                                MimeType = ResourceHandler.GetMimeType(Path.GetExtension(fileName));
                                Stream.Position = 0;
                                ResponseLength = Stream.Length;
                                StatusCode = (int)System.Net.HttpStatusCode.OK;
                                callback.Continue();
                            }
                            else
                                callback.Cancel();
                        }

                    });

                    return CefReturnValue.ContinueAsync;
                }
            }
            return CefReturnValue.Cancel;

        }
        /// <summary>
        /// Both the unescaped and the raw path must resolve under the folder, and any exception
        /// counts as outside. Trailing separators are trimmed and exactly one is added back, so a
        /// folder named storage does not match a sibling named storage2.
        /// </summary>
        internal static bool IsInsideFolder(string path, string folder)
        {
            try
            {
                string fullPath = Path.GetFullPath(Uri.UnescapeDataString(path));
                string root = Path.GetFullPath(folder).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                    && Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception) { return false; }
        }
        /// <summary>
        /// Matching is case-insensitive because the host is lowercased first. hostName receives the
        /// enum name, so a host of "bookmarks" yields "bookmark".
        /// </summary>
        private hostType GetHostType(Uri uri, out string hostName)
        {
            hostType ht = hostType.other;
            string host = uri.Host.ToLower();
            if (host == bookmark || host == bookmarks)
                ht = hostType.bookmark;
            else if (host == history || host == historys)
                ht = hostType.history;
            else
                ht = hostType.other;
            hostName = ht.ToString();
            return ht;

        }
        /// <summary>
        /// Returns an empty string for an unparsable URL, and the raw AbsolutePath for hosts other
        /// than history and bookmark. For those two hosts it maps a root path to a default page:
        /// history to /history-frame/index.html and bookmark to /bookmark.html. It then resolves
        /// the result under appPath/hostName and converts forward slashes to backslashes.
        /// </summary>
        public string GetFileName(string Url)
        {
            try
            {
                uri = new Uri(Url);
            }
            catch (Exception) { return ""; }
            fileName = uri.AbsolutePath;
            string hostName = uri.Host;
            hostType ht = GetHostType(uri, out hostName);
            if (ht == hostType.history || ht == hostType.bookmark)
            {
                fileName = uri.LocalPath;
                fileName = ht == hostType.history && fileName.Equals("/") ? "/history-frame/index.html" : fileName.Equals("/") ? "/" + hostName + ".html" : fileName;
                fileName = Helper.FileHelper.GetFullPath(appPath, hostName + fileName, "");
                fileName = fileName.Replace("/", "\\");
            }
            return fileName;
        }

        enum hostType
        {
            bookmark, history, other
        }
        /// <summary>
        /// Reads the uri and fileName fields inside the task, so they must already hold this
        /// request's values. The status starts as NotFound and becomes OK only once a stream has
        /// been positioned and measured. Any exception during that step cancels the request.
        /// </summary>
        private CefReturnValue ProcessFavIcon(IRequest request, ICallback callback)
        {
            Task.Run(() =>
            {
                using (callback)
                {
                    StatusCode = (int)System.Net.HttpStatusCode.NotFound;
                    if (uri.Host == "fileicon")
                    {
                        Stream = FileIconUtils.GetFileIcon(fileName, FileIconSize.Large);

                    }
                    else
                    {
                        Image icon = null;
                        // The icon lookup key is everything from the first case-insensitive "http"
                        // in the path and query onward. For example, "/x?httpabc" gives index 3
                        // and the key "httpabc". When no match or no stored icon is found, the
                        // default icon is used.
                        fileName = uri.PathAndQuery??"";
                        int i = fileName.ToLower().IndexOf("http");
                        if (i >= 0)
                        {
                            icon = MyHelper.FavIconHelper.GetFaviconByUrlFromDb(fileName.Substring(i), 16, 16);
                        }
                        Stream = MyHelper.FavIconHelper.ImageToStream(icon ?? defaultIcon);
                    }
                    if (Stream != null)
                    {
                        try
                        {
                            MimeType = ResourceHandler.GetMimeType(".png");
                            Stream.Position = 0;
                            ResponseLength = Stream.Length;
                            StatusCode = (int)System.Net.HttpStatusCode.OK;
                            callback.Continue();
                        }
                        catch (Exception) { callback.Cancel(); }
                    }
                    else
                        callback.Cancel();
                }
            });
            return CefReturnValue.ContinueAsync;
        }
    }
    class SchemeHandlerFactory : ISchemeHandlerFactory
    {
        public const string SchemeName = "ferretbrowser";
        private static string appPath = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\";
        private static string pwd = "<password>";
        /// <summary>
        /// When SchemeResourceUtil.IsImage accepts the URL, the response is an image stream whose
        /// MIME type is reported through mineType. Otherwise it serves the mapped file if that file
        /// exists. In every remaining case it returns an HTML handler with no stream.
        /// </summary>
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            string mineType = "image/jpeg";
            if (SchemeResourceUtil.IsImage(request.Url))
            {
                Stream stream = SchemeResourceUtil.ProcessFavIcon(request, out mineType);
                return ResourceHandler.FromStream(stream, mineType, false, null);
            }
            else
            {
                string fileName = SchemeResourceUtil.GetFileName(request.Url);
                if (Helper.FileHelper.IsExistFile(fileName))
                    return ResourceHandler.FromFilePath(fileName, SchemeResourceUtil.GetMimeType(fileName), true);
            }
            return new ResourceHandler("text/html", null);
        }
    }
}
