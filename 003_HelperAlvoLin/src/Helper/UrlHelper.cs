/*
 * Utility extension methods for URLs: deriving a file name to save a download under, loose checks
 * for HTTP addresses and hosts, splitting and editing query strings, and blocking HTTP GET of text
 * or images. Every download goes through HttpGetStream, which holds one static lock while it
 * creates the request and waits for the response, so concurrent downloads queue at that point. The
 * callback overloads start a new thread per call and deliver the result on that thread. Most
 * methods swallow exceptions and return an empty string, null or false instead.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace Helper
{
    public static class UrlHelper
    {
        /// <summary>
        /// The name is tried in order from a 'filename=' query value, then Path.GetFileName, then
        /// the last URI segment. It is then unescaped and cut at the first character that cannot be
        /// in a file name. A name accepted by FileHelper.IsWellFileName is returned as is, without
        /// ext. Otherwise an empty name becomes a GUID in "N" format, and ext (expected to carry
        /// its dot) is appended when no extension is found.
        /// </summary>
        public static String GetFileName(this String url, string ext = null)
        {
            String name = "";

            string baiduSearch = "baidu.com/image_search/src=";
            //百度图片搜索的地址特殊处理
            try
            {

                // For an image-search link that wraps another URL after this prefix, the wrapped
                // URL is decoded and parsed, and its path replaces url when that path holds a '?'
                // or '&'.
                if (url.Contains(baiduSearch))
                {
                    url = url.Substring(url.IndexOf(baiduSearch) + baiduSearch.Length);
                    url = url.UrlDecode();
                    Uri uri = new Uri(url);
                    string str = uri.LocalPath;
                    int index1 = str.IndexOf("?");
                    int index2 = str.IndexOf("&");
                    // 1073741823 marks "not found" so that Math.Min picks whichever of '?' and '&'
                    // occurs first. If neither occurs, url stays the whole decoded URL. E.g. a
                    // path "/a/b.jpg&x=1" gives index2 = 8 and url "/a/b.jpg".
                    index1 = index1 == -1 ? 1073741823 : index1;
                    index2 = index2 == -1 ? 1073741823 : index2;
                    var minIndex = Math.Min(index1, index2);
                    if (minIndex != 1073741823)
                        url = str.Substring(0, minIndex);

                }

                char[] invalidFileNameChars = new char[] { '/', '\\', ':', '*', '"', '<', '>', '|', '?', '&' };

                string fn = "filename=";
                if (url?.Contains(fn) == true)
                {
                    Uri uri = new Uri(url);
                    // Everything after 'filename=' to the end of the query is taken, later
                    // parameters included. Those are cut off below at the '&'. Encoded quotes
                    // (%22) are stripped.
                    name = uri.Query.Substring(uri.Query.IndexOf(fn) + fn.Length);
                    name = name.Replace("%22", "");
                    name = name.Trim();
                }
                try
                {
                    if (name.isEmpty())
                    {
                        // An exception here is swallowed so that the URI-segment fallback below
                        // still runs.
                        name = Path.GetFileName(url);
                    }
                }
                catch (Exception ex)
                { }
                if (name.isEmpty())
                {
                    Uri uri = new Uri(url);
                    name = uri.Segments[uri.Segments.Length - 1];
                    name = name.Trim();
                }
                if (name.NoEmpty())
                {
                    name = Uri.UnescapeDataString(name);
                }
                if (name.NoEmpty())
                {
                    //过滤掉奇怪的字符
                    foreach (var c in invalidFileNameChars)
                    {
                        // Each cut keeps only the text before that character, so after the loop
                        // the name ends before the earliest of any listed character. E.g. "a&b?c"
                        // is cut to "a&b" at '?', then to "a" at '&'. Likewise "y.png?a=1" becomes
                        // "y.png".
                        if (name.Contains(c))
                            name = name.Substring(0, name.IndexOf(c));
                    }

                }
                if (name.NoEmpty() && FileHelper.IsWellFileName(name))
                {
                    return name;
                }

            }
            catch (Exception ex)
            {
                // Any failure, such as a url that is not an absolute URI, clears the name so the
                // GUID fallback below applies.
                name = "";

            }
            //有可能为中文或者奇怪的字符
            if (name.isEmpty())
                name = Guid.NewGuid().ToString("N");
            // ext defaults to null, and appending null leaves the name unchanged.
            if (FileHelper.GetExt(name, true).isEmpty())
                name += ext;
            return name;
        }

        public static bool IsHttpURL(this String url)
        {

            url = url?.ToLower()?.Trim() ?? "";
            if (url.isEmpty()) return false;
            double d; //如果是数值，不是有效的url.
            // E.g. "3" or "12.5" is rejected here.
            if (double.TryParse(url, out d))
            {
                return false;
            }

            string url1 = url.ToLower();
            if (!url1.StartsWith("http"))
            {
                if ((!url1.Contains(".")) || url1.EndsWith(".")) //如果不以http开头，且.在结尾 或者没有.
                    return false;
            }
            #region 2.1
            ////如果形如：192.168.1.1, 因为前面已经转换为数字，不可能有数字
            int index = url1.LastIndexOf('.');
            if (url1.Substring(index + 1).isNumber())
                return false;
            #endregion

            if (!url1.StartsWith("http"))
                url = "http://" + url;

            Uri uriResult;
            var result = Uri.TryCreate(url, UriKind.Absolute, out uriResult);
            return result;
        }

        /// <summary>
        /// Splits at the first '?'. baseUrl is the text before it, or the whole url when there is
        /// none. For null or empty input, baseUrl is "" and nvc is empty.
        /// </summary>
        public static void ParseUrl(string url, out string baseUrl, out NameValueCollection nvc)
        {
            if (url == null)
                url = "";
            nvc = new NameValueCollection();
            baseUrl = "";

            if (url == "")
                return;

            int questionMarkIndex = url.IndexOf('?');

            if (questionMarkIndex == -1)
            {
                baseUrl = url;
                return;
            }

            baseUrl = url.Substring(0, questionMarkIndex);
            if (questionMarkIndex == url.Length - 1)
                return;
            string ps = url.Substring(questionMarkIndex + 1);

            // 开始分析参数对   
            Regex re = new Regex(@"(^|&)?(\w+)=([^&]+)(&|$)?", RegexOptions.Compiled);
            MatchCollection mc = re.Matches(ps);
            foreach (Match m in mc)
            {
                nvc.Add(m.Result("$2"), m.Result("$3"));
            }

        }
        /// <summary>
        /// Returns true when the lower-cased URI's local path ends with a listed extension. Null,
        /// empty or unparsable URLs return false.
        /// </summary>
        public static bool IsDownLoadRes(string Url)
        {
            bool r = false;
            string[] downExt = { ".exe", ".zip", ".7z", ".rar", "gzip", ".tar", ".iso", ".doc", ".xls", ".apk" };
            if (!string.IsNullOrEmpty(Url))
            {
                var url = Url.ToLower().Trim();
                try
                {
                    Uri uri = new Uri(url);
                    url = uri.LocalPath;
                    for (int i = 0; i < downExt.Length; i++)
                    {
                        if (url.EndsWith(downExt[i]))
                        {
                            r = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                { }


            }
            return r;
        }
        /// <summary>
        /// Returns the first value ParseUrl finds for key, or "" when the key is absent or parsing
        /// throws.
        /// </summary>
        static string getParam(string url, string key)
        {
            string baseUrl = null;
            NameValueCollection nvc;
            var value = "";
            try
            {
                ParseUrl(url, out baseUrl, out nvc);
                if (baseUrl != null)
                {
                    var ss = nvc.GetValues(key);
                    if (ss != null && ss.Length > 0)
                    {
                        value = ss[0];
                    }
                }
            }
            catch (Exception ex)
            { }
            return value;
        }
        /// <summary>
        /// Adds '?' when url has no '?' yet, otherwise '&amp;'. Neither key nor value is encoded.
        /// E.g. "a?x=1" plus (y, 2) gives "a?x=1&amp;y=2".
        /// </summary>
        public static string AddParamToUrl(string url, string key, string value)
        {
            //判断后缀，添加参数
            url += (url.IndexOf('?') == -1 ? '?' : '&');
            url += key + "=" + value;
            return url;
        }
        /// <summary>
        /// Removes the parameter by plain text replacement of "&amp;key=value", then "key=value",
        /// using the first value getParam finds. E.g. "a?x=1&amp;y=2" without y gives "a?x=1", and
        /// without x gives "a?&amp;y=2".
        /// </summary>
        public static String RemoveParamToUrl(string url, string key)
        {
            var value = getParam(url, key);
            if (!String.IsNullOrEmpty(value))
            {
                url = url.Replace("&" + key + "=" + value, "");
                url = url.Replace(key + "=" + value, "");
            }
            return url;
        }

        /// <summary>
        /// url2 returns the input unchanged unless the DNS step matches, in which case url2 is the
        /// resolved host name. Checks run in this order: the localhost/loopback shortcut, rejection
        /// of dot-less or numeric text, an exact IP round-trip, a DNS lookup (which can block on
        /// the network), then regex patterns.
        /// </summary>
        [Obsolete]
        public static bool IsIpAddrOrDomain(this String url, out string url2)
        {
            IPAddress ip = null;
            url2 = url;
            url = url?.ToLower()?.Trim() ?? "";
            if (url == "localhost" || url == "127.0.0.1")
                return true;
            //如果不包含.
            if (!url.Contains("."))
                return false;
            //.1.23445545这个是double
            double d ;
            if ( double.TryParse(url,out d))
            {
                return false;
            }

            IPAddress.TryParse(url, out ip);
            if (ip != null)
            {
                // Requiring the round-trip to match refuses short forms IPAddress.TryParse
                // accepts, e.g. "1.2.3" parses as 1.2.0.3.
                if (ip.ToString() == url)
                    return true;
            }
            // The input is accepted when the resolved host name and the input contain one another.
            var host = GetHostName(url);
            if (!host.isEmpty())
                if (url.Contains(host) || host.Contains(url))
                {
                    url2 = host;
                    return true;
                }

            Regex ipRegex = new Regex(@"((25[0-5])|(2[0-4]d)|(1dd)|([1-9]d)|d)(.((25[0-5])|(2[0-4]d)|(1dd)|([1-9]d)|d)){3}");
            Regex domainRegex = new Regex(@"[a-zA-Z0-9][-a-zA-Z0-9]{0,62}(/.[a-zA-Z0-9][-a-zA-Z0-9]{0,62})+/.?");
            return ipRegex.IsMatch(url) || domainRegex.IsMatch(url);

        }
        /// <summary>
        /// Returns Dns.GetHostEntry's HostName, or null when resolution throws.
        /// </summary>
        static string GetHostName(string hostOrAddress)
        {
            string hostName = null;

            try
            {
                hostName = Dns.GetHostEntry(hostOrAddress).HostName;
            }
            catch (Exception)
            {
            }

            return hostName;
        }
        /// <summary>
        /// 异步方法
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="onFinished"></param>
        /// <param name="Timeout"></param>
        public static void HttpGetText(this String Url, Action<String> onFinished, int Timeout = 1500, string Referer = null, string Cookie = null)
        {
            // onFinished runs on the new worker thread, not on the caller's thread, and gets "" on
            // any failure.
            new Thread(() =>
            {
                var s = Url.HttpGetText(Timeout, Referer, Cookie);
                onFinished(s);
            }).Start();
        }
        /// <summary>
        /// Reads the whole response with StreamReader's default UTF-8 decoding, which a byte-order
        /// mark can override. Any exception, including the one from a null stream, yields "".
        /// </summary>
        public static string HttpGetText(this String Url, int Timeout = 1500, string Referer = null, string Cookie = null)
        {
            var r = "";
            try
            {
                var s = Url.HttpGetStream(Timeout, Referer, Cookie);
                StreamReader reader = new StreamReader(s);
                r = reader.ReadToEnd();
                reader.Close();
                s.Close();
            }
            catch (Exception ex)
            {
            }
            return r;
        }
        public static void HttpGetImage(this String Url, Action<Image, object> onFinished, int Timeout = 1500, string Referer = null, string Cookie = null, object context = null)
        {
            // context is passed back unchanged as the callback's second argument, so the caller
            // can tell which request finished.
            new Thread(() =>
            {
                var f = context;
                var s = Url.HttpGetImage(Timeout, Referer, Cookie);
                onFinished(s, f);
            }).Start();
        }
        /// <summary>
        /// Starts one download thread per URL with a fixed 3000 ms timeout and a null cookie, then
        /// returns at once. Each image is saved under path. The URL itself is the context, so
        /// GetFileName derives the file name from it, with the detected image type as the fallback
        /// extension. Failures are skipped silently.
        /// </summary>
        public static void HttpGetImage(this String[] urls, string path, int Timeout = 1500, string Referer = null, string Cookie = null, object context = null)
        {

            foreach (var url in urls)
            {
                url.HttpGetImage((img, ur) =>
                {
                    try
                    {
                        if (img == null)
                            return;
                        var ext = ImgHelper.GetImgExtName(img);
                        var file = GetFileName(ur as string, "." + ext); //, "." + ext为了加后缀，做文件类型判断
                        file = FileHelper.GetFullPath(path, file);
                        //获取扩展名并判断保存的格式
                        ext = FileHelper.GetExt(file);
                        img.Save(file, ImgHelper.GetImgFormat(ext));
                    }
                    catch (Exception ex)
                    { }

                }, 3000, Referer, null, url);
            }

        }
        /// <summary>
        /// Serialises HttpGetStream across all threads.
        /// </summary>
        static    object lockobj = new object();
        /// <summary>
        /// The response is copied into a MemoryStream because Image.FromStream needs a seekable
        /// stream that stays open for the image's lifetime. The network stream can then be closed
        /// while ms lives on with the image.
        /// </summary>
        public static Image HttpGetImage(this String Url, int Timeout = 1500, string Referer = null, string Cookie = null)
        {
            Image img = null;
            try
            {
                var stream = Url.HttpGetStream(Timeout, Referer, Cookie);
                if (stream != null)
                {
                    var ms = new MemoryStream();
                    stream.CopyTo(ms);
                    // CopyTo leaves the position at the end, so it is reset before decoding.
                    ms.Position = 0;
                    img = Image.FromStream(ms);
                }
                if(stream!=null)
                stream.Close();
            }
            catch (Exception ex)
            {
            }
            return img;
        }
        /// <summary>
        /// 获取远程文件流，自动管理线程并发，1个线程,逐个下载
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="Timeout"></param>
        /// <param name="Referer"></param>
        /// <param name="Cookie"></param>
        /// <returns></returns>
        private static Stream HttpGetStream(this String Url, int Timeout = 1500, string Referer = null, string Cookie = null)
        {
            // The lock covers only creating the request and obtaining the response stream. Reading
            // the body happens after it is released.
            lock (lockobj)
            {
                Stream streamReceive = null;
                try
                {
                    var request = WebRequest.Create(Url) as HttpWebRequest;
                    request.Timeout = Timeout;
                    request.Referer = Referer;
                    var gd = Guid.NewGuid().ToString("N");
                    request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/70.0.3538.25 Safari/537.36 Core/1.70.3861.400 QQBrowser/10.7.4313.400";
                    // A null Cookie gets a generated default with a fresh GUID and the current
                    // tick count. Passing "" sends no Cookie header.
                    Cookie = Cookie != null ? Cookie : $"kunlunFlag=1; BIDUPSID={gd}; PSTM={DateTime.Now.Ticks}; BAIDUID={gd}:FG=1"; //默认强制
                    if (!Cookie.isEmpty())
                    {
                        request.Headers.Add("Cookie", Cookie);
                    }
                    // Non-success status codes make GetResponse throw WebException. That is caught
                    // below, so the method returns null.
                    var response = (HttpWebResponse)request.GetResponse();
                    streamReceive = response.GetResponseStream();
                }
                catch (Exception ex)
                {
                }
                return streamReceive;
            }
        }
    }
}
